using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Markup;

namespace Alrinor.Scanning.View.Infrastructure
{
    /// <summary>
    /// Markup extension that allows us to translate a declared key into a 
    /// string readable by the user.  Pass the key by calling: 
    /// 
    /// Text="{Loc Key}" 
    ///
    /// The used key has to exist in the (globalization-dependent), 
    /// resource file Localization.de/en.resx, if not the shown text will be the Key
    /// -> this is hard to spot visually on the user-interface!!!
    /// </summary> 
    public class Loc : MarkupExtension
    {
        /// <summary>
        /// Key of entry in the dictionary. 
        /// </summary>
        /// <remarks>The parameter of the constructor must adhere to the name of the property (!)</remarks>
        [ConstructorArgument("key")]
        public string Key { get; set; }

        WeakReference dependencyObject;
        DependencyProperty dependencyProperty;

        public Loc()
        {
        }

        public Loc(string key) : this()
        {
            Key = key;
        }

        static readonly Func<string, string> DefaultFunction = c => c.Split('@')[0];
        static Func<string, string> translateFunction = DefaultFunction;
        static readonly System.Collections.Generic.List<Loc> Constructed = new System.Collections.Generic.List<Loc>();

        static Loc()
        {
            ThreadPool.QueueUserWorkItem(ClearDeadLocEntries);
        } 

        /// <summary>
        /// Background loop that removes the weak references to old dependency entries. 
        /// </summary>
        static void ClearDeadLocEntries(object c)
        {
            Thread.CurrentThread.Name = "ClearDeadLocEntries";
            for (;;)
            {
                lock (Constructed)
                {
                    // copy the collection to prevent enumarate changes error
                    var deadOnes = Constructed.Where(loc => !loc.dependencyObject.IsAlive).ToArray();
                    foreach (var loc in deadOnes)
                        Constructed.Remove(loc);
                }

                Thread.Sleep(60000);
            }
        }

        public static void SetTranslation(Func<string, string> translateFunction)
        {
            if (translateFunction == null)
                translateFunction = DefaultFunction;
            Loc.translateFunction = translateFunction;

            lock (Constructed)
            {
                foreach (var item in Constructed)
                {
                    try
                    {
                        if (item.dependencyObject.IsAlive)
                        {
                            var dependencyObject = (DependencyObject) item.dependencyObject.Target;
                            if (dependencyObject != null && item.dependencyProperty != null)
                            {
                                dependencyObject.SetValue(item.dependencyProperty, Loc.translateFunction(item.Key));
                            }
                        }
                    }
                    catch
                    {
                    }
                }                
            }
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Key == null) return null;
            if (translateFunction == null) return Key;

            var pvt = (IProvideValueTarget) serviceProvider.GetService(typeof (IProvideValueTarget));
            if (pvt != null && (pvt.TargetObject is DependencyObject))
            {
                RegisterForTranslationChange((DependencyObject) pvt.TargetObject, pvt.TargetProperty as DependencyProperty);
            }

            return Translate();
        }

        public void RegisterForTranslationChange(DependencyObject dependencyObject, DependencyProperty dependencyProperty)
        {
            this.dependencyObject = new WeakReference(dependencyObject);
            this.dependencyProperty = dependencyProperty;

            lock (Constructed)
            {
                Constructed.Add(this);
            }
        }

        public string Translate()
        {
            return translateFunction(Key);
        }
    }
}
