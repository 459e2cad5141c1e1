/*
 * Keeps one object per concrete type, keyed by that type's full name, and builds objects by
 * reflection. A type with a public parameterless constructor is created directly. Otherwise each
 * public constructor is tried with arguments taken from objects already registered. Registration
 * order therefore matters, because a constructor can only receive objects added before it. Resolve
 * returns the single registered object assignable to the requested type. Dispose tears down every
 * registered IDisposable once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace Alrinor.Scanning
{
  public class SystemModuleContainer : IDisposable
  {
    public static TraceSource _tracer = new TraceSource("Alrinor.Scanning.Container");
    /// <summary>
    /// Keys come from Type.ToString(), so a second object of the same concrete type is refused,
    /// even when the two are meant for different interfaces.
    /// </summary>
    readonly Dictionary<string, object> _registeredModules = new Dictionary<string, object>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Add(Type t)
    {
      object moduleInstance = CreateInstance(t);
      try
      {
        // A duplicate key throws ArgumentException. The new object was never stored, so it is
        // disposed here and not leaked.
        _registeredModules.Add(moduleInstance.GetType().ToString(), moduleInstance);
      }
      catch (ArgumentException ex)
      {
        IDisposable disposableInstance = moduleInstance as IDisposable;
        if (disposableInstance != null)
        {
          disposableInstance.Dispose();
        }
        _tracer.TraceException(ex);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Add(object service)
    {
      try
      {
        // A duplicate is only traced; the object passed in is not disposed, unlike in Add(Type).
        _registeredModules.Add(service.GetType().ToString(), service);
      }
      catch (ArgumentException ex)
      {
        _tracer.TraceException(ex);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public T Resolve<T>()
    {
      // When nothing matches, ResolveType yields null: a reference-type T gets null, while
      // unboxing null to a value-type T throws NullReferenceException.
      return (T) ResolveType(typeof(T));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ShutDown()
    {
      // Reverse buffers the sequence, so objects later in the dictionary's enumeration are
      // disposed before earlier ones.
      foreach (IDisposable module in _registeredModules.Values.OfType<IDisposable>().Reverse())
      {
        module.Dispose();
      }
      _registeredModules.Clear();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private object CreateInstance(Type t)
    {
      // Type.EmptyTypes selects the public parameterless constructor, which takes priority over
      // every other constructor.
      ConstructorInfo defaultConstructor = t.GetConstructor(Type.EmptyTypes);
      if (defaultConstructor != null)
      {
        return defaultConstructor.Invoke(null);
      }
      StringBuilder sb = new StringBuilder();
      // The first constructor whose parameters can all be filled is invoked. Failures for the
      // others are collected in sb for the final error message.
      foreach (ConstructorInfo info in t.GetConstructors())
      {
        ParameterInfo[] infos = info.GetParameters();
        int parameterCount = infos.Length;
        object[] args = new object[parameterCount];
        var resolvable = true;
        StringBuilder signature = new StringBuilder();
        StringBuilder missing = new StringBuilder();
        signature.AppendFormat("{0}(", t.Name);
        for (int x = 0; x < parameterCount; x++)
        {
          ParameterInfo parameterInfo = infos[x];
          signature.AppendFormat("{0} {1}", parameterInfo.ParameterType.Name, parameterInfo.Name);
          if (x + 1 < parameterCount)
          {
            signature.AppendFormat(", ");
          }
          try
          {
            // Single throws InvalidOperationException when no registered object fits and also when
            // two or more fit. For example, two registered loggers make an ILogger parameter count
            // as missing.
            var parameter = _registeredModules.Values.Single(service => parameterInfo.ParameterType.IsAssignableFrom(service.GetType()));
            args[x] = parameter;
            
          } catch (InvalidOperationException)
          {
            missing.AppendFormat("{0} {1}", parameterInfo.ParameterType.Name, parameterInfo.Name);
            resolvable = false;
          }
        }
        signature.AppendFormat(")");
        if (resolvable)
        {
          return info.Invoke(args);
        }
        sb.AppendFormat("{0} is not resolvable beacause {1} is/are missing", signature, missing);
      }

      // This is also reached with an empty explanation when the type has no public constructors.
      throw new InvalidOperationException(string.Format("Could not call constructor {0}.\n{1}", t.Name, sb));
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    private object ResolveType(Type t)
    {
      try
      {
        // SingleOrDefault returns null when nothing is assignable and throws only when more than
        // one registered object is.
        return _registeredModules.Values.SingleOrDefault(service => t.IsAssignableFrom(service.GetType()));
      } catch (InvalidOperationException)
      {
        throw new Exception(string.Format("Could not resolve unambigously type {0}", t.Name));
      }
    }

    private bool disposed;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Dispose()
    {
      // The lock lets exactly one caller flip disposed; ShutDown then runs outside the lock, and
      // only once.
      lock (this)
      {
        if (disposed)
        {
          return;
        }
        disposed = true;
      }
      ShutDown();
    }
  }
}
