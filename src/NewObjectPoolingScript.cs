/*
 * Keeps one pool of reusable pickup objects per prefab, so pickups are shown and hidden instead of
 * created during play. Awake publishes the instance through the static current. Start fills each
 * list with its set number of inactive copies, and each getter hands out the first copy not active
 * in the hierarchy. The caller activates what it gets; until then, the same object is returned
 * again. When a list has no free copy, willGrow decides between adding one and returning null.
 */
using System.Collections.Generic;
using UnityEngine; 

public class NewObjectPoolingScript : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; with more than one instance, the last Awake to run wins.
    /// </summary>
    public static NewObjectPoolingScript current;
    public GameObject videoStar;
    public GameObject pooledStar;
    public GameObject pooledPlus2;
    public GameObject pooledMinus2;
    public GameObject pooledPlus5;
    public GameObject pooledMinus5;
    public GameObject pooledPlus10;
    public GameObject pooledStarsBundle;
    /// <summary>
    /// Shared by all eight pools: true lets a full pool add copies, and false makes its getter
    /// return null.
    /// </summary>
    public bool willGrow;
    List<GameObject> videoStars;
    List<GameObject> pooledStars;//List<GameObject> game object to list to added to pooled pbject
    List<GameObject> pooledPlus2s;
    List<GameObject> pooledMinus2s;
    List<GameObject> pooledPlus5s;
    List<GameObject> pooledMinus5s;
    List<GameObject> pooledPlus10s;
    List<GameObject> pooledStarsBundles;//create list of pooled object
    /// <summary>
    /// Prewarm counts are read once in Start; changing them later does not resize a pool.
    /// </summary>
    public int videoStarAmount = 5;
    public int pooledStarAmount = 5;//decide how many object you want to be initialised
    public int pooledPlus2Amount = 5;
    public int pooledMinus2Amount = 5;
    public int pooledPlus5Amount = 5;
    public int pooledMinus5Amount = 5;
    public int pooledPlus10Amount = 5;
    public int pooledStarsBundleAmount = 5;

    private void Awake()
    {
        current = this;
    }

    /// <summary>
    /// The lists are created here, so a getter called before this Start has run finds its list
    /// still unset. Each copy is deactivated at once so it counts as free.
    /// </summary>
    void Start()
    {
        videoStars = new List<GameObject>();
        for (int i = 0; i < videoStarAmount; i++){
            GameObject obj = Instantiate(videoStar);
            obj.SetActive(false);
            videoStars.Add(obj);
        }
        pooledStars = new List<GameObject>();
        for(int i = 0; i < pooledStarAmount; i++)
        {
            GameObject obj = Instantiate(pooledStar);//Instantiate creates an object using an existing
                                                     // object as a template. It creates a copy of the template object
                                                     // and returns a reference to the copy; it works for GameObjects 
                                                     //and components.
            obj.SetActive(false);//not set active
            pooledStars.Add(obj);
        }
        pooledPlus2s = new List<GameObject>();
        for(int i = 0; i < pooledPlus2Amount; i++)
        {
            GameObject obj2 = Instantiate(pooledPlus2);
            obj2.SetActive(false);
            pooledPlus2s.Add(obj2);
        }
        pooledMinus2s = new List<GameObject>();
        for(int i = 0; i < pooledMinus2Amount; i++)
        {
            GameObject obj3 = Instantiate(pooledMinus2);
            obj3.SetActive(false);
            pooledMinus2s.Add(obj3);
        }
        pooledPlus5s = new List<GameObject>();
        for (int i = 0; i < pooledPlus5Amount; i++)
        {
            GameObject obj4 = Instantiate(pooledPlus5);
            obj4.SetActive(false);
            pooledPlus5s.Add(obj4);
        }
        pooledMinus5s = new List<GameObject>();
        for(int i = 0; i < pooledMinus5Amount; i++)
        {
            GameObject obj5 = Instantiate(pooledMinus5);
            obj5.SetActive(false);
            pooledMinus5s.Add(obj5);
        }
        pooledPlus10s = new List<GameObject>();
        for(int i = 0; i < pooledPlus10Amount; i++)
        {
            GameObject obj6 = Instantiate(pooledPlus10);
            obj6.SetActive(false);
            pooledPlus10s.Add(obj6);
        }
        pooledStarsBundles = new List<GameObject>();
        for(int i = 0; i < pooledStarsBundleAmount; i++)
        {
            GameObject obj7 = Instantiate(pooledStarsBundle);
            obj7.SetActive(false);
            pooledStarsBundles.Add(obj7);
        }
    }



    /// <summary>
    /// Linear scan for the first inactive copy, so the cost grows with pool size. Copies are
    /// instantiated without a parent, so activeInHierarchy matches their own state unless they are
    /// moved under another object.
    /// </summary>
    public GameObject GetVideoStarObject()
    {
        for (int i = 0; i < videoStars.Count; i++)
        {
            if (!videoStars[i].activeInHierarchy)
            {
                return videoStars[i];
            }
        }
        // Pool exhausted: with willGrow a copy is added for good, e.g. five busy copies leave the
        // list at six. Unlike prewarmed copies it is not deactivated here, so it keeps the
        // prefab's active state.
        if (willGrow)
        {
            GameObject obj = Instantiate(videoStar);
            videoStars.Add(obj);
            return obj;
        }
        // Callers must handle null when the pool is full and cannot grow.
        return null;

    }

    /// <summary>
    /// Same scan-then-grow rule as GetVideoStarObject, for the star pool.
    /// </summary>
    public GameObject GetPooledStarObject()
    {
        for (int i = 0; i < pooledStars.Count; i++)
        {
            if (!pooledStars[i].activeInHierarchy)
            {
                return pooledStars[i];
            }
        }
        if (willGrow)
        {
            GameObject obj = Instantiate(pooledStar);
            pooledStars.Add(obj);
            return obj;
        }
        return null;

    }


    /// <summary>
    /// Same rule, for the +2 pool.
    /// </summary>
    public GameObject GetPooledPlus2Object()
    {
        for (int i = 0; i < pooledPlus2s.Count; i++)
        {
            if (!pooledPlus2s[i].activeInHierarchy)
            {
                return pooledPlus2s[i];
            }
        }
        if (willGrow)
        {
            GameObject obj = Instantiate(pooledPlus2);
            pooledPlus2s.Add(obj);
            return obj;
        }
        return null;

    }
    /// <summary>
    /// Same rule, for the -2 pool.
    /// </summary>
    public GameObject GetPooledMinus2Object()
    {
        for (int i = 0; i < pooledMinus2s.Count; i++)
        {
            if (!pooledMinus2s[i].activeInHierarchy)
            {
                return pooledMinus2s[i];
            }
        }
        if (willGrow)
        {
            GameObject obj = Instantiate(pooledMinus2);
            pooledMinus2s.Add(obj);
            return obj;
        }
        return null;

    }

    /// <summary>
    /// Same rule, for the +5 pool.
    /// </summary>
    public GameObject GetPooledPlus5Object()
    {
        for (int i = 0; i < pooledPlus5s.Count; i++)
        {
            if (!pooledPlus5s[i].activeInHierarchy)
            {
                return pooledPlus5s[i];
            }
        }
        if (willGrow)
        {
            GameObject obj = Instantiate(pooledPlus5);
            pooledPlus5s.Add(obj);
            return obj;
        }
        return null;

    }
    /// <summary>
    /// Same rule, for the -5 pool.
    /// </summary>
    public GameObject GetPooledMinus5Object()
    {
        for (int i = 0; i < pooledMinus5s.Count; i++)
        {
            if (!pooledMinus5s[i].activeInHierarchy)
            {
                return pooledMinus5s[i];
            }
        }
        if (willGrow)
        {
            GameObject obj = Instantiate(pooledMinus5);
            pooledMinus5s.Add(obj);
            return obj;
        }
        return null;

    }
    /// <summary>
    /// Same rule, for the +10 pool.
    /// </summary>
    public GameObject GetPooledPlus10Object()
    {
        for (int i = 0; i < pooledPlus10s.Count; i++)
        {
            if (!pooledPlus10s[i].activeInHierarchy)
            {
                return pooledPlus10s[i];
            }
        }
        if (willGrow)
        {
            GameObject obj = Instantiate(pooledPlus10);
            pooledPlus10s.Add(obj);
            return obj;
        }
        return null;

    }
    /// <summary>
    /// Same rule, for the star bundle pool.
    /// </summary>
    public GameObject GetPooledStarsBundleObject()
    {
        for (int i = 0; i < pooledStarsBundles.Count; i++)
        {
            if (!pooledStarsBundles[i].activeInHierarchy)
            {
                return pooledStarsBundles[i];
            }
        }
        if (willGrow)
        {
            GameObject obj = Instantiate(pooledStarsBundle);
            pooledStarsBundles.Add(obj);
            return obj;
        }
        return null;

    }




}
