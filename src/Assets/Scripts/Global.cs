/*
 * On Awake, loads the Configuration and finds its object's AudioManager, sharing both as statics.
 */
using UnityEngine;

public class Global : MonoBehaviour
{
    public static AudioManager Audio;
    public static Configuration Configuration;

    private void Awake()
    {
        Configuration = new Configuration();
        Audio = GetComponent<AudioManager>();
    }
}
