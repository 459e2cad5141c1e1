using System;
using System.Collections.Generic;
using System.Linq;

namespace Alrinor.Scanning.View.Model
{
    public class CollectionViewModelBase<T> : ViewModelBase where T : class
    {
        #region public constructors

	    /// <summary>
	    /// Initializes a new instance of the <see cref="CollectionViewModelBase{T}"/> class.
        /// </summary>
        /// <param name="context">The view context.</param>
        public CollectionViewModelBase(IViewContext context)
            : base(context)
        {
        }

        #endregion

        #region public properties

        T m_selectedItem;

        public T SelectedItem 
        {
            get { return m_selectedItem; }
            set
            {
                if (object.Equals(m_selectedItem, value))
                    return;

                m_selectedItem = value;
                OnPropertyChanged("SelectedItem");
                OnSelectedItemChanged();
            }
        }


        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>The items.</value>
        public List<T> Items { get; private set; }

        #endregion



        #region public methods
        public void Init(IEnumerable<T> items, T selectedItem)
        {
            Items = items.ToList();
            if (!Items.Contains(selectedItem))
                selectedItem = null;
            SelectedItem = selectedItem ?? Items.FirstOrDefault();
        }
        protected virtual void OnSelectedItemChanged()
        {
        }

        /// <summary>
        /// Selects the next item from the list.  Wraps around if at end of list.
        /// </summary>
        public virtual void OnNext()
        {
            if (!OnCanNext())
                return;

            // Get the current index position selected
            Int32 itemIndex = Items.IndexOf(SelectedItem);

            // actually increment the item index
            itemIndex++;

            // if at the end of the list, rewind as if rolling
            if (itemIndex == Items.Count)
                itemIndex = 0;

            // set SelectedItem property to item at index
            if ((itemIndex >= 0) && (itemIndex < Items.Count))
                SelectedItem = Items[itemIndex];
        }

        public virtual bool OnCanNext()
        {
            return SelectedItem != null && Items.Count > 1;
        }

        public virtual void OnPrev()
        {
            if (!OnCanPrev())
                return;

            // Get the current index position selected
            Int32 itemIndex = Items.IndexOf(SelectedItem);
            
            // actually decrement the item index
            itemIndex--;

            // if at the beginning of the list, just roll around to the end of the list
            if (itemIndex == -1)
                itemIndex = Items.Count - 1;

            // set SelectedItem property to the Item at index position
            if ((itemIndex >= 0) && (itemIndex < Items.Count))
                SelectedItem = Items[itemIndex];
        }
        public virtual bool OnCanPrev()
        {
            return SelectedItem != null && Items.Count > 1;
        }

        #endregion
    }
}
