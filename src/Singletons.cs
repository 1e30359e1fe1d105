/*
 * A generic MonoBehaviour singleton: the first instance to run Awake claims a static slot and
 * raises InstanceSet, later ones destroy their whole GameObject, and OnDestroy frees the slot. The
 * persistent variant also keeps its object across scene loads. Subclasses that override Awake or
 * OnDestroy must call the base method.
 */
using System;
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    public static event Action InstanceSet;


    private static T s_instance;
    public static T s_Instance
    {
        get { return s_instance; }
        protected set { s_instance = value; }
    }
    public static bool s_InstanceExists { get { return s_instance != null; } }


    protected Singleton() { }

    protected virtual void Awake()
    {
        if (s_instance != null)
        {
           
            Destroy(gameObject);
        }
        else
        {
            s_instance = (T)this;

            if (InstanceSet != null)
            {
                InstanceSet();
            }
        }
    }

    protected virtual void OnDestroy()
    {
        // Only the registered instance clears the slot, so destroying a duplicate leaves the
        // original in place.
        if (s_instance == this)
            s_instance = null;
    }

}


public class PersistentSingleton<T> : Singleton<T> where T : Singleton<T>
{ 
    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);


    }
}
