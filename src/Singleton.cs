/*
 * Lazily creates one shared Singleton<T> on first Instance access; T must be a MonoBehaviour, but
 * no T object is ever created.
 */
using UnityEngine;

public class Singleton<T> where T : MonoBehaviour
{
    private static Singleton<T> _instance;
    public static Singleton<T> Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = new Singleton<T>();
            }
            return _instance;
        }
    }
    
    private void Awake()
    {
        _instance = this;
    }
    
}
