/*
 * This keeps its object alive across scene loads once Start runs.
 */
using UnityEngine;

    [System.Serializable]
public class PersistentObject : MonoBehaviour
{
    public virtual void Start() => Object.DontDestroyOnLoad(gameObject);
    public virtual void OnLevelWasLoaded()
    {
    }
}
