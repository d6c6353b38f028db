/*
 * Hosts a state machine runtime on a GameObject. Awake builds a Runtime from the serialized
 * controller, stores the GameObject under "Self" through the runtime's controller, and starts it.
 * After that, Unity's Update, FixedUpdate, LateUpdate and OnAnimatorIK calls are forwarded to the
 * runtime.
 */
using elbeRo.Statemachine;
using elbeRo.Attributes;
using elbeRo.Database;
using UnityEngine;

namespace elbeRo.GameObjectStateMachine
{
    public sealed class GameObjectRuntime : CachedMonoBehaviour
    {
        #region Variables
        [SerializeField]
        GameObjectController controller;

        Runtime runtime;
        #endregion
        #region Properties
        public GameObjectController Controller { get { return controller; } }

        public Runtime Runtime { get { return runtime; } }
        #endregion
        #region Methods

        protected override void Awake()
        {
            base.Awake();

            runtime = new Runtime(controller, gameObject);
            runtime.Controller.SetObject("Self", gameObject);
            runtime.Start();
        }

        private void OnDestroy()
        {
            // Disposal is skipped while the application is shutting down; the null checks here and
            // below cover a runtime that Awake never created.
            if (!IsApplicationShuttingDown && runtime != null)
            {
                runtime.Dispose();
            }
        }

        private void Update()
        {
            if (runtime != null)
                runtime.Update();
        }

        private void FixedUpdate()
        {
            if (runtime != null)
                runtime.FixedUpdate();
        }

        private void LateUpdate()
        {
            if (runtime != null)
                runtime.LateUpdate();
        }

        private void OnAnimatorIK(int layer)
        {
            if (runtime != null)
            {
                runtime.OnAnimatorIK(layer);
            }
        }
        #endregion
    }
}
