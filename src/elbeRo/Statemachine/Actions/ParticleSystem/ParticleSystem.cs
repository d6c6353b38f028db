/*
 * Plays or stops a particle system found through the base class's gameObject parameter when a
 * state is entered. ParticleSystemAction looks up the system and stores it in a field. The Play
 * and Stop subclasses call its OnStateEnter first, so the lookup is done before they read that
 * field and skip the call when nothing was found.
 */
using UnityEngine;
using elbeRo.Statemachine.Actions.GameObject;

namespace elbeRo.Statemachine.Actions.ParticleSystem
{
    /// <summary>
    /// Base class to store particle system information
    /// </summary>
    [AddComponentMenu("")]
    public class ParticleSystemAction : AbstractGameObjectAction, IStatemachineAction
    {
        /// <summary>
        /// Fully qualified because inside this namespace the simple name ParticleSystem resolves to
        /// the namespace itself.
        /// </summary>
        protected UnityEngine.ParticleSystem particleSystem;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            if (gameObject.Value) {
                // GetComponentInChildren checks the object itself first, then its children, and
                // returns the first match or null.
                particleSystem = gameObject.Value.GetComponentInChildren<UnityEngine.ParticleSystem>();
            }
        }
    }

    /// <summary>
    /// Play particle system
    /// </summary>
    [AddComponentMenu("ParticleSystem/Play")]
    public class ParticleSystemPlay : ParticleSystemAction
    {
        [SerializeField]
        private BoolParameter includeChildren;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            if (particleSystem) {
                particleSystem.Play(includeChildren);
            }
        }
    }

    /// <summary>
    /// Stop particle system
    /// </summary>
    [AddComponentMenu("ParticleSystem/Stop")]
    public class ParticleSystemStop : ParticleSystemAction
    {
        [SerializeField]
        private BoolParameter includeChildren;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            if (particleSystem) {
                particleSystem.Stop(includeChildren);
            }
        }
    }
}
