namespace Mmo.Shell
{
	/// <summary>
	/// Fills the command registry when the Shell is initialized.
	/// </summary>
	public delegate void MethodTargetRegistrar(ConfigurableCommandRegistry registry);
}
