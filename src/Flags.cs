/*
 * Loads flag sprites from numbered Resources folders one frame after Start, then finds a flag by
 * sprite name. Sets are searched in folder order, so the earliest matching sprite wins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class Flags : Singleton<Flags>
{
    private List<Sprite[]> spriteList = new List<Sprite[]>();
    private int numberOfSetsToLoad = 3;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(LoadSpritesInNextFrame());
    }

    private IEnumerator LoadSpritesInNextFrame()
    {
        yield return null;

        // With 3 sets, this loads the folders "Sprites/Flags 1" to "Sprites/Flags 3".
        for(int i=1;i<=numberOfSetsToLoad ;i++)
        {
            var flags = Resources.LoadAll<Sprite>("Sprites/Flags " + (i).ToString());
            spriteList.Add(flags);
        }
    }

    public Sprite GetCountryFlag(string name)
    {
        foreach (var flagSet in spriteList)
        {
            if (flagSet.Any(x => x.name == name))
            {
                return flagSet.First(x => x.name == name);
            }
        }
        // This is also reached when called before loading finishes.
        return null;
    }

}
