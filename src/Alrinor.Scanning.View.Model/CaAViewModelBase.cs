/*
 * Base view model for Check & Adjust panels. Quitting first asks OnCanQuit, which derived panels
 * may override to veto it, and then returns to the main menu with IsCanceling set beforehand.
 * CaACurrState forwards reads and writes to the application-wide Check & Adjust state.
 */
using Alrinor.Scanning.View.Model;
using System;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.View.Model
{
    public class CaAViewModelBase : ViewModelBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CaAViewModelBase(IViewContext context)
             : base(context)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool OnCanQuit()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnQuit()
        {
            try
            {
                if (!OnCanQuit())
                {
                    return;
                }

                // Reached only when OnCanQuit allows it, and the default always does.
                BackToMainMenu();
            }

            catch (Exception excep)
            {
                TraceException(excep);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void BackToMainMenu()
        {
            // first set flag, so that other panels will recognize
            IsCanceling = true;
            // IsCanceling is raised before the base call because CaAAngParametersVM.OnPopPanel
            // checks it to skip its discard confirmation if panels are popped during the return.
            base.BackToMainMenu();
        }

        /// <summary>
        /// Gives convenient access to the current Check & Adjust state of the application.
        /// </summary>
        public CaAState CaACurrState
        {
            [MethodImpl(MethodImplOptions.NoInlining)] 
            get { return CaAApplication.CurrentCaAState; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Equal values are ignored, so no redundant PropertyChanged is raised.
                if (CaAApplication.CurrentCaAState == value)
                {
                    return;
                }

                CaAApplication.CurrentCaAState = value;
                OnPropertyChanged("CaACurrState");
            }
        }
    }
}
