/*
 * Carries gameplay launch settings (endless flag, level, profile) across a scene load in one
 * static instance on a persistent object. Create makes it, replacing any previous one with a
 * warning, and Get reads it. Once the gameplay scene has loaded, the after-start callback destroys
 * it.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class GameplaySceneArgs: MonoBehaviour
{
    public bool Endless = false;
    public int Level = -1;
    public int ProfileId = -1;

    static GameplaySceneArgs args = null;
    public static bool Exists { get { return args != null; } }

    void OnLevelWasLoaded()
    {
        if(Scenes.IsLoaded(Scenes.Gameplay))
        {
            // Waiting for the after-start callback leaves the instance readable while the gameplay
            // scene starts up.
            AfterStartCallback.AfterStart += OnAfterStart;
        }
    }

    void OnAfterStart()
    {
        if (Exists)
            DestroyInstance();
    }
    
    public static GameplaySceneArgs Create()
    {
        if(args != null)
        {
            Debug.LogWarning("GameplaySceneArgs already exists");
            DestroyInstance();
        }

        GameObject go = new GameObject("_SceneArgs");
        // Keeps the args object alive through the scene change.
        DontDestroyOnLoad(go);
        args = go.AddComponent<GameplaySceneArgs>();

        return args;
    }

    public static GameplaySceneArgs Get()
    {
        if (args == null)
        {
            Debug.LogError("GameplaySceneArgs Does not exists");
            return null;
        }
        return args;
    }

    public static void DestroyInstance()
    {
        if (args == null)
        {
            Debug.LogError("GameplaySceneArgs Does not exists");
            return;
        }

        DestroyImmediate(args.gameObject);
        args = null;
    }
}
