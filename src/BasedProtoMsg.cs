/// <summary>
/// Message base; ToString uses ObjectUtils.ToStringReflection for the handlers' log lines.
/// </summary>
public abstract class BasedProtoMsg {
    public override string ToString() {
        return ObjectUtils.ToStringReflection(this);
    }
}
