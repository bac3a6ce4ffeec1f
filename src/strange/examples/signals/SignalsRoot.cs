using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.sequencer.api;
using strange.extensions.sequencer.impl;
using strange.extensions.signal.api;
using strange.extensions.signal.impl;
using UnityEngine;

namespace strange.examples.signals
{
    /// <summary>
    /// Unity entry point for the signals example: a ContextView that creates its SignalsContext
    /// when the component is loaded.
    /// </summary>
    public class SignalsRoot : ContextView
    {
        /**
         * Awake is called when the script instance is being loaded.
         */
        private void Awake()
        {
            // Creating the context in Awake makes it exist before any Start methods run in the
            // scene.
            context = new SignalsContext(this);
        }
    }
}
