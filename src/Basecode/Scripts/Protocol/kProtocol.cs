/*
 * Abstract base whose respondsToSelector checks, by reflection, for a public method by name.
 */
using UnityEngine;

public abstract class kProtocol
{
    protected kProtocol()
    {
    }

    public virtual bool respondsToSelector(string sel)
    {
        return this.GetType().GetMethod(sel) != null;
    }
}
