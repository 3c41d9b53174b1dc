// Stand-ins for outside code that can't be had here, only the members that the game's scripts call:
// the ads SDK (IntegrationManager, which shows no ad) and the first-person kit's weapon holder and
// zombie spawner (PlayerWeapons, NPCSpawner).
using System;
using System.Collections;
using UnityEngine;

public enum eventcall { Interstitial, Publishing_screen, Leave_Alert, Exit, PauseMenu }

public class IntegrationManager : MonoBehaviour
{
    public static IntegrationManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void AdsPlacement(eventcall placement)
    {
        Console.WriteLine("Ads: " + placement);
    }
}

public class PlayerWeapons : MonoBehaviour
{
    public int selectedWeapon;

    public IEnumerator SelectWeapon(int index, bool withAnimation, bool withSound)
    {
        selectedWeapon = index;
        yield break;
    }
}

public class NPCSpawner : MonoBehaviour
{
    public bool huntPlayer;
}
