/*
 * Upgrades binary save files from older format versions through an intermediate string array. The
 * reader is read once into an array whose slot 0 is the version and whose later slots hold the
 * saved fields in stream order. Each upgrade step rewrites the array to the next version, and
 * GetPlayerDataFromStringForm then parses it into CPlayerData. Some steps pull fresh values from
 * the live player data or reset game or hint data, so they rely on the CZombieKiller singleton.
 */
namespace ZombieKiller
{
using System.Collections.Generic;
using System.IO;
using SolvoTix;
using UnityEngine;

public class CSaveVersionConvertor
{
    /// <summary>
    /// Versions that have an upgrade step, in order. A version's index is where its upgrade chain
    /// starts, and the step for the last entry produces 2.9.
    /// </summary>
    private static List<string> versionChanges = new List<string>() { "1.0", "2.5", "2.6", "2.7", "2.8" };

    /// <summary>
    /// Reads the version and finds its index, loads the fields and closes the reader, then applies
    /// one step per remaining entry. For example, a 2.6 save starts at index 2 and goes 2.6 to 2.7
    /// to 2.8 to 2.9. A version not in the list keeps index 0, and every step runs but changes
    /// nothing, since each acts only when slot 0 matches its case.
    /// </summary>
    public static string[] ConvertToLatestVersionStringForm(BinaryReader br)
    {
        br.BaseStream.Seek(0, SeekOrigin.Begin);
        string readSaveVersion = br.ReadString();
        int upgradeForm = 0;

        for (int i = 0; i < versionChanges.Count; i++)
        {
            if (readSaveVersion == versionChanges[i])
            {
                upgradeForm = i;
                break;
            }
        }

        string[] stringForm = GetStringForm(br);
        // The reader is closed here, so the caller cannot use it afterwards.
        br.Close();

        for (int i = upgradeForm; i < versionChanges.Count; i++)
        {
            stringForm = GetIncreasedStringForm(stringForm);
        }

        return stringForm;
    }

    /// <summary>
    /// Reads the version string at the reader's current position without seeking, which advances
    /// the stream; true means the version has an upgrade step.
    /// </summary>
    public static bool NeedsConversion(BinaryReader br)
    {
        string readSaveVersion = br.ReadString();

        for (int i = 0; i < versionChanges.Count; i++)
        {
            if (readSaveVersion == versionChanges[i])
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Slot 0 is compared with CPlayerData.saveVersion only for logging, and parsing continues
    /// either way. Slots 1 and 2 must exist and hold integers, since int.Parse throws otherwise.
    /// Each later slot is optional; a missing one only logs an error and leaves that field as the
    /// new CPlayerData has it.
    /// </summary>
    public static CPlayerData GetPlayerDataFromStringForm(string[] pStringForm)
    {
        string saveVersion = pStringForm[0];

        if (saveVersion != CPlayerData.saveVersion)
        {
            Debug.LogError("Cant read this version! " + saveVersion);
            Debug.Log("Need version: " + CPlayerData.saveVersion);
        }

        CPlayerData pPlayerData = new CPlayerData();

        pPlayerData.level = int.Parse(pStringForm[1]);
        pPlayerData.coins = int.Parse(pStringForm[2]);

        if (pStringForm.Length > 3)
        {
            string weaponsString = pStringForm[3];
            pPlayerData.weapons = CSingleton<CZombieKiller>.Instance.WeaponDataManager.GetWeaponsFromString(weaponsString);
        }
        else
        {
            Debug.LogError("pStringForm.Length = " + pStringForm.Length + " are you testing conversion?");
        }

        if (pStringForm.Length > 4)
        {
            // The dimension is stored as an int and cast back to the enum.
            pPlayerData.gameTestingDimension = (EGameTestingDimension)int.Parse(pStringForm[4]);
        }
        else
        {
            Debug.LogError("pStringForm.Length = " + pStringForm.Length + " are you testing conversion?");
        }

        if (pStringForm.Length > 5)
        {
            string shopItemsString = pStringForm[5];
            pPlayerData.shopItems = CSingleton<CZombieKiller>.Instance.ShopItemDataManager.GetShopItemsFromString(shopItemsString);
        }
        else
        {
            Debug.LogError("pStringForm.Length = " + pStringForm.Length + " are you testing conversion?");
        }

        if (pStringForm.Length > 6)
        {
            string hintGroupsString = pStringForm[6];
            pPlayerData.hintGroupsComplete = CSingleton<CZombieKiller>.Instance.HintDataManager.GetHintGroupsFromString(hintGroupsString);
        }
        else
        {
            Debug.LogError("pStringForm.Length = " + pStringForm.Length + " are you testing conversion?");
        }

        return pPlayerData;
    }

    /// <summary>
    /// Applies the single step for the version in slot 0 and returns the possibly resized array; a
    /// version with no case comes back unchanged.
    /// </summary>
    private static string[] GetIncreasedStringForm(string[] stringForm)
    {
        switch (stringForm[0])
        {
            case "1.0":
                {
                    // The file's 1.0 data is discarded: game data is reset, slot 1 is set to 0,
                    // and coins and weapons are taken from the player data after that reset.
                    CSaveLoadController.ResetGameData();
                    stringForm[0] = "2.5";
                    stringForm[1] = "0";
                    stringForm[2] = string.Empty + CSingleton<CZombieKiller>.Instance.GetPlayerData().coins;
                    stringForm[3] = CSingleton<CZombieKiller>.Instance.GetPlayerData().GetWeaponsString();
                    break;
                }

            case "2.5":
                {
                    Debug.Log("conversion from 2.5 to 2.6");
                    // Array.Resize allocates a new array, which is why the result is passed by ref
                    // and returned; the new slot 4 holds the dimension value 1.
                    System.Array.Resize(ref stringForm, 5);
                    stringForm[0] = "2.6";
                    stringForm[4] = 1.ToString();
                    break;
                }

            case "2.6":
                {
                    // 2.6 and 2.7 share a field layout, so only the version changes.
                    Debug.Log("conversion from 2.6 to 2.7");
                    stringForm[0] = "2.7";
                    break;
                }

            case "2.7":
                {
                    Debug.Log("conversion from 2.7 to 2.8");
                    System.Array.Resize(ref stringForm, 6);
                    stringForm[0] = "2.8";
                    // The new shop items slot is filled from the current player data.
                    stringForm[5] = CSingleton<CZombieKiller>.Instance.GetPlayerData().GetShopItemsString();
                    break;
                }

            case "2.8":
                {
                    Debug.Log("conversion from 2.8 to 2.9");
                    System.Array.Resize(ref stringForm, 7);
                    stringForm[0] = "2.9";
                    // Hint data is reset before its string is taken, so converted saves carry the
                    // hint state that the reset produces.
                    CSingleton<CZombieKiller>.Instance.HintDataManager.ResetData();
                    stringForm[6] = CSingleton<CZombieKiller>.Instance.GetPlayerData().GetHintGroupsCompleteString();
                    break;
                }
        }

        return stringForm;
    }

    /// <summary>
    /// Versions that share a layout share a case. An unknown version logs an error and leaves an
    /// array holding only the version.
    /// </summary>
    private static string[] GetStringForm(BinaryReader br)
    {
        // Musí se dodržet celé pořadí => Seek na začátek, Načítá se přesně v pořadí, v jakém to bylo uloženo do streamu
        br.BaseStream.Seek(0, SeekOrigin.Begin);
        string readSaveVersion = br.ReadString();

        string[] stringForm = new string[] { readSaveVersion };
        switch (readSaveVersion)
        {
            case "1.0":
            case "2.5":
                {
                    // Ints are read with ReadInt32 and kept as decimal strings, which
                    // GetPlayerDataFromStringForm parses back.
                    System.Array.Resize(ref stringForm, 4);
                    stringForm[1] = br.ReadInt32().ToString(); // N
                    stringForm[2] = br.ReadInt32().ToString(); // C
                    stringForm[3] = br.ReadString(); // weaponsString
                    break;
                }

            case "2.6":
            case "2.7":
                {
                    System.Array.Resize(ref stringForm, 5);
                    stringForm[1] = br.ReadInt32().ToString(); // N
                    stringForm[2] = br.ReadInt32().ToString(); // C
                    stringForm[3] = br.ReadString(); // weaponsString
                    stringForm[4] = br.ReadInt32().ToString(); // gameTestingDimension
                    break;
                }

            case "2.8":
                {
                    System.Array.Resize(ref stringForm, 6);
                    stringForm[1] = br.ReadInt32().ToString(); // N
                    stringForm[2] = br.ReadInt32().ToString(); // C
                    stringForm[3] = br.ReadString(); // weaponsString
                    stringForm[4] = br.ReadInt32().ToString(); // gameTestingDimension
                    stringForm[5] = br.ReadString(); // shopItemsString
                    break;
                }

            case "2.9":
                {
                    System.Array.Resize(ref stringForm, 7);
                    stringForm[1] = br.ReadInt32().ToString(); // N
                    stringForm[2] = br.ReadInt32().ToString(); // C
                    stringForm[3] = br.ReadString(); // weaponsString
                    stringForm[4] = br.ReadInt32().ToString(); // gameTestingDimension
                    stringForm[5] = br.ReadString(); // shopItemsString
                    stringForm[6] = br.ReadString(); // HintGroupsString
                    break;
                }

            default:
                {
                    Debug.LogError("Version " + readSaveVersion + " does not have string representation defined!");
                    break;
                }
        }

        return stringForm;
    }
}
}
