/*
 * Base for raw records; __SourceData__ holds the record's parsed JSON node.
 */
using LitJson;

public class RawDefBased{
	public JsonData __SourceData__;
}
