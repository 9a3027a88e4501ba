using System;

public class WeakReferencePair<T>
{
    public Pair<T, WeakReference> tuple;

    public WeakReferencePair(T value, object reference)
    {
        tuple = new Pair<T, WeakReference>(value, new WeakReference(reference));
    }

    public override int GetHashCode()
    {
        // Target is read through the weak reference and is null after collection, which makes
        // these calls throw.
        int hash = tuple.Item1.GetHashCode();

        hash = hash * 31 + tuple.Item2.Target.GetHashCode();

        return hash;

    }

    public override bool Equals(object obj)
    {
        // The cast throws on a non-matching type instead of returning false. The targets are
        // compared by reference.
        WeakReferencePair<T> o = (WeakReferencePair<T>)obj;

        return tuple.Item1.Equals(o.tuple.Item1) && tuple.Item2.Target == o.tuple.Item2.Target;
    }
}
