/*
 * Serializable data that HintManager reads to show hints. A HintsData asset holds one HintDataList
 * per action index, each a list of frames, plus a shared list of camera poses.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class IndicatorItem
{
    public string indicatorName;
    public Vector3 indicatorPos;
    public Quaternion indicatprRot;

}


/// <summary>
/// One hint frame. cameraInd indexes HintsData.cameraData, the numeric value of itemToUse names the
/// item prefab, and canvasPanelName names a prefab under "hints/".
/// </summary>
[System.Serializable]
public class HintItemData
{

    public int cameraInd;
    public bool needUseItem;
    public Items.gameItems itemToUse;
    public List<IndicatorItem> indicatorItem = new List<IndicatorItem>();

    public bool needShowCanavsPanel;
    public GameObject canvasPanelPrefab;
    public string canvasPanelName;


}

[System.Serializable]
public class HintDataList
{

    public int currAcctionIndex;
    public string actionDescription;
    public List<HintItemData> hintItemData = new List<HintItemData>();

}

[System.Serializable]
public class CameraItemDataHint
{

    public Vector3 pos;
    public Quaternion rot;

}


[CreateAssetMenu(menuName = "HintsDataAsset", fileName = "hintsData.asset")]
public class HintsData : ScriptableObject
{

    [HideInInspector]
    public int cameraCount;
    [HideInInspector]
    public List<HintDataList> hintDataList = new List<HintDataList>();
    [HideInInspector]
    public List<CameraItemDataHint> cameraData = new List<CameraItemDataHint>();


}
