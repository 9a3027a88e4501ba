/*
 * Pairs each public instance field of the subclass with a public property of TMsg of the same name
 * and type, and copies values in either direction. Fields without such a match are skipped both
 * ways.
 */
using System.Reflection;

/// <summary>
/// Copies between this object's public fields and the same-named properties of a protobuf message.
/// </summary>
public abstract class MsgConvertable<TMsg> where TMsg : new()
{
    public void fromMsg(TMsg msg)
    {
        foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            PropertyInfo property = typeof(TMsg).GetProperty(field.Name);
            // The types must be identical: an int field against a long property is skipped.
            if (property != null && field.FieldType == property.PropertyType)
            {
                field.SetValue(this, property.GetValue(msg, null));
            }
        }
    }

    public TMsg toMsg()
    {
        TMsg msg = new TMsg();
        foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            PropertyInfo property = typeof(TMsg).GetProperty(field.Name);
            // Read-only properties are skipped, so they keep whatever value new TMsg() gave them.
            if (property != null && property.CanWrite && field.FieldType == property.PropertyType)
            {
                property.SetValue(msg, field.GetValue(this), null);
            }
        }
        return msg;
    }
}
