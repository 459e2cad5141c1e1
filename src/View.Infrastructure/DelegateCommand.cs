/*
 * Lets XAML attach a list of command-to-method entries to an element and turns each entry into a
 * WPF CommandBinding whose handlers call public instance methods of the element's DataContext
 * through reflection. Setting the attached property hooks DataContextChanged and builds the
 * bindings at once. Each later DataContext change first strips the handlers built for the old
 * object, then builds them again against the new one. Every method call goes through one shared
 * routine that raises the static execute event and calls the method. If a handler is attached to
 * the static exception event, failures go to it; otherwise they are rethrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Reflection;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.View.Infrastructure
{
	/// <summary>
	/// DelegateCommand automatically creates an ICommand based on a target method.
	/// This class can bind any command to a method in a view model by referencing the name of the method as a xaml property.
	/// 
	/// <example>
	///   <Button Content = "Button text" Margin="3" MinHeight="18" MinWidth="85" Controls:DelegateCommand.Bindings="{Binding DCBindings}" />
	/// 
	/// with the view model data context class including a property of type DelegateCommandBindingCollection
	///
	///	public DelegateCommandBindingCollection DCBindings { get { return new DelegateCommandBindingCollection() { new DelegateCommandBinding() { Command = Commands.Cancel, Executed = "SomeMethod" } }; } }
	/// 
	///		where SomeMethod is any public void method
	///		
	///	NOTE: This implementation will also create a binding to the CanExecute event on the ICommand.
	///		A method named by CanExecute may also be specified that returns a bool, thus serving as the CanExecuteMethod
	///		if a CanExecute method is not specified then it defaults to returning true.
	/// 
	/// </example>
	/// 
	/// </summary>
	public class DelegateCommand
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
        public static DelegateCommandBindingCollection GetBindings(DependencyObject obj)
		{
			// Returns null for an element that never had the property set, since the registered
			// default is null.
			return (DelegateCommandBindingCollection)obj.GetValue(BindingsProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetBindings(DependencyObject obj, DelegateCommandBindingCollection value)
		{
			obj.SetValue(BindingsProperty, value);
		}

        /// <summary>
        /// Every change of the value runs OnBindingsPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty BindingsProperty =
			DependencyProperty.RegisterAttached("Bindings", typeof(DelegateCommandBindingCollection), typeof(FrameworkElement), new UIPropertyMetadata(null, OnBindingsPropertyChanged));

		[MethodImpl(MethodImplOptions.NoInlining)]
        public static void OnBindingsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The cast means attaching the property to a DependencyObject that is not a
			// FrameworkElement throws InvalidCastException.
			FrameworkElement element = (FrameworkElement)d;
			var oldBindings = e.OldValue as DelegateCommandBindingCollection;
			if (oldBindings != null)
				foreach (var binding in oldBindings.Where(b => b != null && b.Command != null))
					foreach (var cb in element.CommandBindings.Cast<CommandBinding>().Where(c => c.Command == binding.Command).ToList())
						element.CommandBindings.Remove(cb);
			element.DataContextChanged -= new DependencyPropertyChangedEventHandler(element_DataContextChanged);
			element.DataContextChanged += new DependencyPropertyChangedEventHandler(element_DataContextChanged);
			// Builds the bindings immediately for the current DataContext; the subscription above
			// rebuilds them whenever the DataContext changes.
			addBindings(element);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        static void element_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			FrameworkElement element = sender as FrameworkElement;
			if (element == null)
				return;
			// Old handlers are removed before new ones are built, so the element never keeps
			// handlers that call methods on the previous data object.
			removeBindings(element, e.OldValue);
			addBindings(element);
		}
		

		[MethodImpl(MethodImplOptions.NoInlining)]
        static void removeBindings(FrameworkElement element, object dataContextObject)
		{
			// Matches are collected here and removed after the loops, because removing from
			// element.CommandBindings while it is being enumerated would throw.
			List<CommandBinding> commandBindings = new List<CommandBinding>();
			foreach (var binding in DelegateCommand.GetBindings(element) ?? new DelegateCommandBindingCollection())
				foreach (CommandBinding cb in element.CommandBindings)
					if (cb.Command == binding.Command)
					{
						// Matching is by command, not by CommandBinding instance. The stored
						// handlers are detached and cleared so addBindings can build fresh ones.
						cb.Executed -= binding.ExecutedRoutedEventHandler;
						cb.CanExecute -= binding.CanExecuteRoutedEventHandler;
						binding.ExecutedRoutedEventHandler = null;
						binding.CanExecuteRoutedEventHandler = null;
						commandBindings.Add(cb);
					}

			foreach (var cb in commandBindings)
				element.CommandBindings.Remove(cb);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        static void addBindings(FrameworkElement element)
		{
			// With no DataContext there is no object to look methods up on, so nothing is added
			// until a DataContext arrives.
			if (element.DataContext == null)
				return;

			var bindings = DelegateCommand.GetBindings(element) ?? new DelegateCommandBindingCollection();
			// Entries without a Command are skipped. An entry whose methods cannot be resolved
			// still gets a CommandBinding, with no handler attached for that method.
			foreach (DelegateCommandBinding binding in bindings.Where(b => b != null && b.Command != null))
			{
				if (binding.Executed != null)
				{
					// Only public instance methods are found. An unknown name only writes a trace
					// warning.
					var m = element.DataContext.GetType().GetMethod(binding.Executed, BindingFlags.Instance | BindingFlags.Public);
					if (m == null)
					{
						Trace.TraceWarning("Invalid MethodBinding to Method {0} on Object {1}", binding.Executed, element.DataContext.GetType());
					}
					else
					{
						var parms = m.GetParameters();

						// Copied into a local declared inside the loop, so each lambda captures
						// the command of its own entry.
						var cc = binding.Command;

						// The parameter count picks the call shape. Save() gets nothing,
						// Save(ExecutedRoutedEventArgs a) gets the whole args, Save(object p) gets
						// e.Parameter, and Save(ICommand c, object p) gets the command and the
						// parameter. The ExecutedRoutedEventArgs test must come before the general
						// one-parameter case, which would otherwise catch it.
						if (parms.Length == 0)
						{
							binding.ExecutedRoutedEventHandler =
								(s, e) =>
								{
									invoke(cc, m, element.DataContext, null);
									// Marking the event handled stops the routed command from
									// reaching command bindings further up the tree.
									e.Handled = true;
								};
						}
						else if (parms.Length == 1 && parms[0].ParameterType == typeof(ExecutedRoutedEventArgs))
						{
							binding.ExecutedRoutedEventHandler =
								(s, e) =>
								{
									invoke(cc, m, element.DataContext, new object[] { e });
									e.Handled = true;
								};
						}
						else if (parms.Length == 1)
						{
							binding.ExecutedRoutedEventHandler =
								(s, e) =>
								{
									invoke(cc, m, element.DataContext, new object[] { e.Parameter });
									e.Handled = true;
								};
						}
						else if (parms.Length == 2)
						{
							binding.ExecutedRoutedEventHandler =
								(s, e) =>
								{
									invoke(cc, m, element.DataContext, new object[] { e.Command, e.Parameter });
									e.Handled = true;
								};
						}
						else
							Trace.TraceWarning("Invalid Method for MethodBinding ({0} on Object {1}) - Method has to have 0 or 1 or 2 parameter.", binding.Executed, element.DataContext.GetType());
					}
				}

				if (binding.CanExecute != null)
				{
					var m = element.DataContext.GetType().GetMethod(binding.CanExecute, BindingFlags.Instance | BindingFlags.Public);
					// The method must return exactly bool; any other return type only produces a
					// trace warning.
					if (m == null || m.ReturnType != typeof(bool))
					{
						Trace.TraceWarning("Invalid MethodBinding to Method {0} on Object {1}", binding.CanExecute, element.DataContext.GetType());
					}
					else
					{
						var parms = m.GetParameters();
						// Unlike Executed, there is no ExecutedRoutedEventArgs form here: a single
						// parameter always receives e.Parameter.
						if (parms.Length == 0)
							binding.CanExecuteRoutedEventHandler =
								(s, e) =>
								{
									// Passes a null command to invoke, so querying availability
									// never raises DelegateCommandExecute.
									e.CanExecute = (invoke(null, m, element.DataContext, null) as bool?) == true;
									e.Handled = true;
								};
						else if (parms.Length == 1)
							binding.CanExecuteRoutedEventHandler =
								(s, e) =>
								{
									e.CanExecute = (invoke(null, m, element.DataContext, new object[] { e.Parameter }) as bool?) == true;
									e.Handled = true;
								};
						else if (parms.Length == 2)
							binding.CanExecuteRoutedEventHandler =
								(s, e) =>
								{
									e.CanExecute = (invoke(null, m, element.DataContext, new object[] { e.Command, e.Parameter }) as bool?) == true;
									e.Handled = true;
								};
						else
							Trace.TraceWarning("Invalid Method for MethodBinding ({0} on Object {1}) - Method has to have 0 or 1 parameter.", binding.CanExecute, element.DataContext.GetType());
					}
				}

				// A new CommandBinding is added per entry; removeBindings later finds it again by
				// its Command.
				var commandBinding = new CommandBinding() { Command = binding.Command };
				commandBinding.Executed += binding.ExecutedRoutedEventHandler;
				commandBinding.CanExecute += binding.CanExecuteRoutedEventHandler;
				element.CommandBindings.Add(commandBinding);
			}

			// Makes WPF re-run CanExecute queries, so bound controls update their enabled state
			// for the new handlers.
			CommandManager.InvalidateRequerySuggested();
		}

		/// <summary>
		/// Static, so subscribers see commands run by every element using these bindings. It is
		/// raised before the target method, with the command and the argument array.
		/// </summary>
		public static event DelegateCommandExecutedHandler DelegateCommandExecute;

		/// <summary>
		/// While a subscriber is attached, exceptions from bound methods go to it instead of
		/// propagating to the caller.
		/// </summary>
		public static event DelegateCommandExceptionHandler DelegateCommandException;
		
		public static bool TraceCommandInvoked = false;
		/// <summary>
		/// Shared source that invoke writes command traces to; the switch above gates those traces.
		/// </summary>
		public static TraceSource Tracer = new TraceSource("VIEW");

		[MethodImpl(MethodImplOptions.NoInlining)]
		static object invoke(ICommand command, MethodInfo methodInfo, object target, params object[] paramaters)
		{
			if (TraceCommandInvoked && methodInfo.ReturnType == typeof(void))
			{
				// Only the first argument is logged. For the two-parameter form, that is the
				// command, not the parameter.
				object param = paramaters == null || paramaters.Length == 0 ? null : paramaters[0];
				string cmdName = command is RoutedCommand ? ((RoutedCommand)command).Name : "Unknown";
				Tracer.TraceEvent(TraceEventType.Information, 0, "Command {0}({1}) invoked", cmdName, param);
			}
			try
			{
				if (command != null && DelegateCommand.DelegateCommandExecute != null)
					DelegateCommand.DelegateCommandExecute(null, command, paramaters);
				// Reflection wraps an exception thrown inside the target method in a
				// TargetInvocationException, and that wrapper is what the catch receives.
				return methodInfo.Invoke(target, paramaters);
			}
			catch (Exception ex)
			{
				if (DelegateCommand.DelegateCommandException != null)
				{
					DelegateCommand.DelegateCommandException(null, ex);
					// CanExecute callers treat this null result as false.
					return null;
				}
				// A bare throw keeps the original stack trace.
				throw;
			}
		}
	}

	/// <summary>
	/// One XAML entry: the command plus the names of the methods to run and to query. The internal
	/// handler properties hold the delegates built by addBindings, so removeBindings can detach
	/// exactly those.
	/// </summary>
	public class DelegateCommandBinding
	{
		
		string executed;
		
		string canExecute;
		
		ICommand command;
		
		CanExecuteRoutedEventHandler canExecuteRoutedEventHandler;
		
		ExecutedRoutedEventHandler executedRoutedEventHandler;

		public string Executed
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return executed; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { executed = value; }
		}

		public string CanExecute
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return canExecute; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { canExecute = value; }
		}

		public ICommand Command
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return command; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { command = value; }
		}

		internal CanExecuteRoutedEventHandler CanExecuteRoutedEventHandler
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return canExecuteRoutedEventHandler; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { canExecuteRoutedEventHandler = value; }
		}

		internal ExecutedRoutedEventHandler ExecutedRoutedEventHandler
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return executedRoutedEventHandler; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { executedRoutedEventHandler = value; }
		}
	}

	/// <summary>
	/// A concrete, non-generic collection type that XAML can create and fill with
	/// DelegateCommandBinding entries.
	/// </summary>
	public class DelegateCommandBindingCollection : ObservableCollection<DelegateCommandBinding>
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
        public DelegateCommandBindingCollection() { }
	}
}
