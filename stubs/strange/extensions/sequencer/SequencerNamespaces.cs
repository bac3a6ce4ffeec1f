// Replacement for StrangeIoC's sequencer namespaces (imported by the game, nothing in them used).
namespace strange.extensions.sequencer.api
{
	/// <summary>Keeps the namespace present; sequencing is not supported.</summary>
	public static class SequencerApiAnchor
	{
	}
}

namespace strange.extensions.sequencer.impl
{
	/// <summary>Keeps the namespace present; sequencing is not supported.</summary>
	public static class SequencerImplAnchor
	{
	}
}
