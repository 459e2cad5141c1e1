/*
 * Turns clicks on the on-screen keyboard's elements into characters and republishes them through
 * KeyboardEvent. Each key is identified by its Uid: two named keys map to backspace and newline,
 * and any other key sends the first character of its Uid.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.View.Infrastructure {
    public partial class CodeKeyboardControl {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnKeyboardEvent(char c) {
            if (KeyboardEvent != null) {
                KeyboardEvent(this, new KeyboardEventArgs(c));
            }
        }

        public event EventHandler<KeyboardEventArgs> KeyboardEvent;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CodeKeyboardControl() {
            InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnKeybClick(object sender, RoutedEventArgs e) {
            // The handler reads the routed event's Source, not sender, to find the clicked
            // element; sources that are not a FrameworkElement raise nothing.
            var src = e.Source as FrameworkElement;
            if (src != null) {
                string uid = src.Uid;
                switch (uid) {
                    case "bBackSpace":
                        OnKeyboardEvent('\b');
                        break;
                    case "bReturn":
                        OnKeyboardEvent('\n');
                        break;
                    default:
                        OnKeyboardEvent(uid[0]);
                        break;
                }
            }
            // The click is left unhandled so it keeps routing to outer handlers.
            e.Handled = false;
        }
    }
}
