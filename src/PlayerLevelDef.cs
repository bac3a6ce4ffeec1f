/// <summary>
/// Experience needed to level up, keyed by the inherited Id.
/// </summary>
public class PlayerLevelDef : BasedDef
{
	// 升级所需经验
	private long nLevelUpExp_;
	public long
	    LevelUpExp
	{
		get { return nLevelUpExp_; }
		set { nLevelUpExp_ = value; }
	}
}
