/*
 * Reuses instances of one prefab per pool, kept on a persistent GameObject with two overlay
 * canvases drawn below and above other UI. GetObject pops a spare instance or instantiates one,
 * moves it under the requested canvas and resets it, while AddObject stops its tweens, hides it
 * and stores it for reuse. After each scene load, canvases without a camera get the main camera.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

public class ObjectPool : MonoBehaviour {
    private PooledObject prefab;
    static readonly Vector2 designedScreenSize = new Vector2(800, 600);
    Dictionary<CanvasType, Canvas> canvases = new Dictionary<CanvasType, Canvas>();

    //global list of objects to reuse
    List<PooledObject> list = new List<PooledObject>();

    /// <summary>
    /// In the editor an existing pool is found by its "&lt;prefab name&gt; Pool" name; elsewhere
    /// every call makes a new pool.
    /// </summary>
    public static ObjectPool GetPool(PooledObject prefab){
        if (Application.isEditor){
            GameObject existingPool = GameObject.Find(prefab.name + " Pool");
            if (existingPool){
                ObjectPool existingObjPool = existingPool.GetComponent<ObjectPool>();
                if (existingObjPool){
                    return existingObjPool;
                }
            }
        }

        GameObject newObject = new GameObject(prefab.name + " Pool");
        // Keeps the pool and its canvases alive across scene loads.
        DontDestroyOnLoad(newObject);

        // AddComponent runs Awake right away, so the canvases exist before prefab is set.
        ObjectPool newPool = newObject.AddComponent<ObjectPool>();
        newPool.prefab = prefab;
        return newPool;
    }

    public PooledObject GetObject(CanvasType canvasType){
        PooledObject obj;
        int lastElement = list.Count - 1;
        if (lastElement >= 0) {
            obj = list[lastElement];
            list.RemoveAt(lastElement);
        }
        else {
            obj = Instantiate(prefab) as PooledObject;
            obj.transform.SetParent(transform, false);
            // Without this, the Pool getter would call GetPool and, outside the editor, create a
            // second pool.
            obj.Pool = this;
        }

        // Throws KeyNotFoundException for a type with no canvas; only BelowUI and AboveUI are
        // added.
        obj.transform.SetParent(canvases[canvasType].transform, false);
        obj.transform.SetAsLastSibling();
        obj.ResetObject();
        return obj;
    }

    public void AddObject(PooledObject obj){
        // Kills tweens targeting the object without completing them, so none keep running while it
        // waits in the list.
        DOTween.Kill(obj, false);
        obj.gameObject.SetActive(false);
        list.Add(obj);
    }

    private void Awake() {
        //Late objects
        SceneManager.sceneLoaded += OnLevelFinishedLoading;

        //Initial setup
        AddCanvasComponents();
    }

    private void AddCanvasComponents() {
        //setup initial BelowUI canvas
        Canvas belowCanvas = CreateNewCanvas();
        // Orders -1 and 1 draw these canvases behind and in front of canvases left at the default
        // order 0.
        belowCanvas.sortingOrder = -1;
        belowCanvas.name = "BelowUI Canvas Pool";
        canvases.Add(CanvasType.BelowUI, belowCanvas);

        //setup initial AboveUI canvas
        Canvas aboveCanvas = CreateNewCanvas();
        aboveCanvas.sortingOrder = 1;
        aboveCanvas.name = "AboveUI Canvas Pool";
        canvases.Add(CanvasType.AboveUI, aboveCanvas);

        SetCameraToTheCanvases();

        //set default values for all canvases
        foreach (KeyValuePair<CanvasType, Canvas> canvasByType in canvases) {
            CanvasScaler cs = canvasByType.Value.gameObject.AddComponent<CanvasScaler>();
            // Scales against the 800x600 design size, expanding so the whole design area stays
            // visible.
            cs.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            cs.referenceResolution = designedScreenSize;
            cs.screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;
        }
    }

    private Canvas CreateNewCanvas() {
        GameObject obj = new GameObject();
        //set up Canvas
        Canvas c = obj.AddComponent<Canvas>();
        c.renderMode = RenderMode.ScreenSpaceOverlay;
        c.renderMode = RenderMode.ScreenSpaceOverlay;
        c.transform.SetParent(transform);

        return c;
    }

    private void SetCameraToTheCanvases() {
        foreach (KeyValuePair<CanvasType, Canvas> item in canvases) {
            // The Unity null check skips destroyed canvases, and a camera already set is kept.
            if (item.Value && !item.Value.worldCamera) {
                item.Value.worldCamera = Camera.main;
            }
        }
    }

    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode) {
        SetCameraToTheCanvases();
    }
}
