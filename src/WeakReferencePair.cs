/*
 * Pairs a value with a weak reference to an object without keeping that object alive. Equality
 * compares the values and checks the targets by identity.
 */
using System;

public class WeakReferencePair<T>
{
    public Pair<T, WeakReference> tuple;

    private readonly int referenceHash;

    public WeakReferencePair(T value, object reference)
    {
        tuple = new Pair<T, WeakReference>(value, new WeakReference(reference));
        // A null reference hashes as 0.
        referenceHash = reference == null ? 0 : reference.GetHashCode();
    }

    public override int GetHashCode()
    {
        // The target's hash is taken at construction, so it stays stable after collection.
        int hash = tuple.Item1.GetHashCode();

        hash = hash * 31 + referenceHash;

        return hash;

    }

    public override bool Equals(object obj)
    {
        WeakReferencePair<T> o = (WeakReferencePair<T>)obj;

        // Once both targets are collected, Target is null on each, so pairs with equal values
        // compare equal.
        return tuple.Item1.Equals(o.tuple.Item1) && tuple.Item2.Target == o.tuple.Item2.Target;
    }
}
