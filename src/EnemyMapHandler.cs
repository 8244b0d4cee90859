using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class EnemyMapHandler : MonoBehaviour {

    public GameObject _EnemyIndicatorPreFab;
    List<GameObject> _ObjectsForMap = new List<GameObject>();
    List<GameObject> _UIObjectsIndicatingEnemies = new List<GameObject>();
    public Transform _parentTransform;

    /// <summary>
    /// Entries are copied into this handler's own list, so later changes to the caller's list don't
    /// shift the index pairing. Deleting first makes a repeat call replace the set and its
    /// indicators rather than append to it.
    /// </summary>
    public void InitializeMapDataForZombieTheme(List<GameObject> _ZombieArray)
    {
        DeleteObjBasedOnDeletedDatas();
        for (int i = 0; i < _ZombieArray.Count; i++)
        {
            _ObjectsForMap.Add(_ZombieArray[i]); 
        }
    }

    void Update()
    {
        if (_ObjectsForMap != null && _ObjectsForMap.Count > 0 && StaticVariables.mGameState == e_GAME_STATE.GamePlay)
        {
            for (int i = 0; i < _ObjectsForMap.Count; i++)
            {
                GameObject _ObjToTrack = _ObjectsForMap[i];
                // Indicators are created lazily. An index gets its indicator on the first gameplay
                // frame that has none for it.
                if (_UIObjectsIndicatingEnemies.Count <= i)
                {
                    createIndicator(_ObjToTrack);
                }
                else 
                {
                    if (_UIObjectsIndicatingEnemies[i] != null)
                    {
                        // A dead or destroyed zombie only has its indicator hidden. Nothing is
                        // removed, so indicator i keeps matching tracked object i.
                        if (_ObjToTrack == null || _ObjToTrack.GetComponent<ZombieController>().mZombieState == ZombieState.Dead)
                        {
                            _UIObjectsIndicatingEnemies[i].SetActive(false);
                        }
                        else 
                        {
                            if (!_UIObjectsIndicatingEnemies[i].gameObject.activeInHierarchy)
                            {
                                _UIObjectsIndicatingEnemies[i].SetActive(true);
                            }
                        }
                    }
                }
            }
        }
        else if (_UIObjectsIndicatingEnemies != null && _UIObjectsIndicatingEnemies.Count > 0)
        {
            for (int i = 0; i < _UIObjectsIndicatingEnemies.Count; i++)
            {
                GameObject _objToDisable= _UIObjectsIndicatingEnemies[i];
                if (_objToDisable != null)
                {
                    _objToDisable.SetActive(false);
                }
            }
        }
    }

    void createIndicator(GameObject _ObjToTrack)
    {
        // A zombie already gone gets an empty slot, so indicator i keeps matching tracked object i.
        if (_ObjToTrack == null)
        {
            _UIObjectsIndicatingEnemies.Add(null);
            return;
        }
        GameObject _EnemyIndicatorObj =  Instantiate(_EnemyIndicatorPreFab);
        // Assigning parent keeps world scale, so local scale is reset afterwards to match the map.
        _EnemyIndicatorObj.transform.parent = _parentTransform;
        _EnemyIndicatorObj.transform.localScale = Vector3.one;
        _EnemyIndicatorObj.GetComponent<Blip>().mt_targetPosi = _ObjToTrack.transform;
        _UIObjectsIndicatingEnemies.Add(_EnemyIndicatorObj);
    }
    /// <summary>
    /// The indicator objects are destroyed and the lists emptied; new ones are built from index 0
    /// on later frames.
    /// </summary>
    public void DeleteObjBasedOnDeletedDatas()
    {
        foreach (GameObject _indicator in _UIObjectsIndicatingEnemies)
        {
            if (_indicator != null)
                Destroy(_indicator);
        }
        _ObjectsForMap.Clear();
        _UIObjectsIndicatingEnemies.Clear();
        Debug.Log(_ObjectsForMap.Count + ":: " + _UIObjectsIndicatingEnemies.Count);
    }
}
