/*
 * Gives pageable view models a quit action that an overridable check can block, and a property
 * that mirrors the application-wide CaA state.
 */
namespace Alrinor.Scanning.View.Model
{
    using System;

    public class CaAPageableViewModelBase : ViewModelBase
    {
        public CaAPageableViewModelBase(IViewContext context) : base(context)
        {

        }

        public virtual bool OnCanQuit()
        {
            return true;
        }

        public virtual void OnQuit()
        {
            try
            {
                if(!OnCanQuit())
                    return;

                BackToMainMenu();
            }
            catch (Exception e)
            {
                // Exceptions from the check or from navigation are traced and not passed on to the
                // caller.
                TraceException(e);
            }
        }

        public CaAState CaACurrState
        {
            get => CaAApplication.CurrentCaAState;
            set
            {
                // The value lives on CaAApplication, so every instance shares it; equal values are
                // skipped, so no change notification is raised for them.
                if(CaAApplication.CurrentCaAState == value)
                    return;

                CaAApplication.CurrentCaAState = value;
                OnPropertyChanged(() => CaACurrState);
            }
        }
    }
}
