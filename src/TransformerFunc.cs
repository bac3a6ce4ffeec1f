/// <summary>
/// Maps one element to another, as CollectionUtils.Collect does for each element.
/// </summary>
public delegate T TransformerFunc<K, T>(K input);
