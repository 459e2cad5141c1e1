/*
 * Base for collection view models that exposes the CaA state as a bindable property and adds a
 * quit hook that returns to the main menu when a subclass allows it.
 */
using System;

namespace Alrinor.Scanning.View.Model
{
    public class CaACollectionViewModelBase<T> : CollectionViewModelBase<T>
         where T : class
    {

        public CaACollectionViewModelBase(IViewContext context) : base(context)
        {
        }


        public CaAState CaACurrState
        {
            get
            {
                return CaAApplication.CurrentCaAState;
            }
            set
            {
                // The value is held by CaAApplication, not by this instance, so the equality check
                // only skips the change notification when the shared state is unchanged.
                if (CaAApplication.CurrentCaAState == value)
                    return;

                CaAApplication.CurrentCaAState = value;

                OnPropertyChanged("CaACurrState");
            }
        }

        public virtual bool OnCanQuit()
        {
            return true;
        }

        public virtual void OnQuit()
        {
            try
            {

                // Subclasses override OnCanQuit to veto leaving; exceptions from the check or the
                // navigation are traced, not rethrown.
                if (!OnCanQuit())
                    return;

                BackToMainMenu();
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }
    }
}
