/*
 * A TrendData whose explicit IRuntimeStateMachine members are empty: lifecycle calls through the
 * interface have no effect and ServerStateChange subscriptions are dropped.
 */
using System;

namespace ObraTra.Client.Trend
{
    public class VPClientTrendData : TrendData, ITrendData, IRuntimeStateMachine
    {
        public VPClientTrendData(DataManager dataManager, String name, TrendType trendType)
            : base(dataManager, name, trendType)
        {
        }



        #region IRuntimeStateMachine Members

        event TrendDelegates.RuntimeMachineStatusEventHandler IRuntimeStateMachine.ServerStateChange
        {
            add { }
            remove { }
        }

        void IRuntimeStateMachine.Start() { }

        void IRuntimeStateMachine.Stop() { }

        void IRuntimeStateMachine.Pause() { }

        void IRuntimeStateMachine.Resume() { }
        RuntimeMachineStatus IRuntimeStateMachine.Status
        {
            get
            {
                // Status read through the interface always reports Instanciated, and setting it is
                // ignored.
                return RuntimeMachineStatus.Instanciated;
            }
            set { }
        }

        #endregion

    }
}
