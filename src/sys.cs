/*
 * Static lookups for the scene's main_game and moto_show components. Each is found with
 * FindObjectOfType and cached for later calls.
 */
using UnityEngine;
public class sys : MonoBehaviour{

    static main_game _instance;

    public static main_game app
    {
        get
        {
            // If no main_game exists, the search returns null and runs again on the next access.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(main_game)) as main_game;
            }
            return _instance;
        }
    }

    
    static moto_show _motoshow;
    public static moto_show motoshow{
        get{
            if (_motoshow == null)
            {
                _motoshow = FindObjectOfType(typeof(moto_show)) as moto_show;
            }
            return _motoshow;
        }
    }
}
