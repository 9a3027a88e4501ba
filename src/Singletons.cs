/*
 * Gives each type T one lazily created instance through Get and records every created instance in
 * a shared list. Dispose clears the stored instance, so the next Get creates a new one.
 */
using System;
using System.Collections.Generic;

class AllSingletons
{
    public static List<IDisposable> singletons = new List<IDisposable>();
}

public abstract class Singleton<T> : IDisposable where T : class, IDisposable, new()
{
    protected static T instance;

    protected Singleton()
    {
    }

    public static T Get
    {
        get
        {
            if(instance == null)
            {
                instance = new T();
                AllSingletons.singletons.Add(instance);
            }
            return instance;
        }
    }

    public virtual void Dispose()
    {
        instance = null;
    }
}
