/*
 * Defines the application's hierarchical state machine: it starts in Start, and Navigation (with
 * Empty, Walk and Fly substates) and OrbitView each switch the active camera when entered. Every
 * state derives from one of the two AppState bases, whose OnEnter and OnExit raise
 * OnStateActivated and OnStateDeactivated on the outermost machine, so listeners see each
 * transition. Setup waits for injection: AfterInject hands the injected CreateStateStrategy to the
 * machine and only then calls Initialize.
 */
using System;
using Daltalia.Cameras;
using Daltalia.DependencyInjection;
using Daltalia.FSM;

namespace Daltalia.ApplicationStates
{
    [InitState(typeof(Start))]
    public class ApplicationFSM : StateMachine
    {
        #region Dependencies
        [Inject]
        private readonly CreateStateStrategy createStateStrategy;
        #endregion
        
        /// <summary>
        /// Both events start with an empty delegate, so the states can invoke them without a null
        /// check when nobody has subscribed.
        /// </summary>
        public event Action<State> OnStateActivated = delegate {};
        public event Action<State> OnStateDeactivated = delegate {};
        
        #region Static State Types
        [AfterInject]
        private void AfterInject() 
        {
            // The strategy is set first so that it is in place when Initialize runs.
            SetCreateStateStrategy(createStateStrategy);
            Initialize();
        }

        [SimpleHistory]
        [InitState(typeof(Navigation.Empty))]
        public class Navigation: AppState
        {
            public class Empty : AppState<Navigation> {}
            
            [SimpleHistory]
            public class Walk : AppState<Navigation>
            {
                public DaltaliaCamera StartParams { get; set; }

                protected override void OnEnter()
                {
                    base.OnEnter();
                    // Reads cameraManager through Context; the field is private to Navigation but
                    // visible here because Walk is nested inside it.
                    Context.cameraManager.Switch (StartParams, true);
                }
            }

            [SimpleHistory]
            public class Fly : AppState<Navigation>
            {
                public DaltaliaCamera StartParams { get; set; }

                protected override void OnEnter()
                {
                    base.OnEnter();
                    Context.cameraManager.Switch (StartParams, true);
                }
            }
            
            private readonly CameraManager cameraManager;
            /// <summary>
            /// Captured in OnExit and consumed in OnEnter, so re-entering Navigation returns to the
            /// camera that was active when it was left.
            /// </summary>
            private DaltaliaCamera lastCamera;
            /// <summary>
            /// The only constructor is private, so Navigation cannot be created with new from
            /// outside its own body; the CameraManager arrives as a constructor argument.
            /// </summary>
            private Navigation(CameraManager cameraManager) { this.cameraManager = cameraManager; }

            protected override void OnEnter()
            {
                base.OnEnter();                
                
                if (lastCamera != null)
                {
                    cameraManager.Switch(lastCamera, false);
                    
                    // Cleared after use, so the restore happens once per exit and an entry with no
                    // earlier exit leaves the camera as it is.
                    lastCamera = null;

                }
            }
            
            protected override void OnExit()
            {
                lastCamera = cameraManager.ActiveCamera;
                base.OnExit();
            }
        }

        [SimpleHistory]
        public class OrbitView : AppState
        {            
            public DaltaliaCamera StartParams { get; set; }            

            [Inject]
            private readonly CameraManager cameraManager;

            protected override void OnEnter()
            {
                base.OnEnter();
                // Unlike Walk and Fly, OrbitView calls Switch with only the camera and uses its
                // own injected CameraManager.
                cameraManager.Switch(StartParams);
            }
        }

        public class Start: AppState { }

        public class AppState: State<ApplicationFSM>
        {
            protected override void OnEnter()
            {
                OutermostContext.OnStateActivated(this);
            }

            protected override void OnExit()
            {
                if (OutermostContext != null)
                    OutermostContext.OnStateDeactivated(this);
            }
        }

        /// <summary>
        /// Base for states nested under a parent state; it raises the same activation and
        /// deactivation events as AppState.
        /// </summary>
        public class AppState<ParentState>: State<ApplicationFSM, ParentState>
            where ParentState: State
        {
            protected override void OnEnter()
            {
                OutermostContext.OnStateActivated(this);
            }

            protected override void OnExit()
            {
                OutermostContext.OnStateDeactivated(this);
            }
        }  

        #endregion
    }    
}
