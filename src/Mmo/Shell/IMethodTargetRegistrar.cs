namespace Mmo.Shell
{
	/// <summary>
	/// Something that adds its command methods to the registry.
	/// </summary>
	public interface IMethodTargetRegistrar
	{
		void Register(ConfigurableCommandRegistry registry);
	}
}
