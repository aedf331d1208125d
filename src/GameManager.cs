/*
 * Keeps a single manager alive across scene loads; the first instance initializes the save data,
 * and any later copy destroys itself at once.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{

    private static GameManager _instance = null;

    void Awake()
    {
        if (_instance == null)
        {

            _instance = this;
            DontDestroyOnLoad(gameObject);

            Init();
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }


    void Init()
    {
        SaveData.Initialize();
    }
}
