using UnityEngine;

using System.Reflection;

public abstract class kProtocol
{
    protected kProtocol()
    {
    }

    public virtual bool respondsToSelector(string sel)
    {
        MethodInfo method = this.GetType().GetMethod(sel);
        return method == null ? false : true;
    }
}
