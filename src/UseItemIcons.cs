/*
 * Creates one icon per entry in the user's game item list at Start, loading each prefab from
 * Resources by the item's sprite number. Each frame after that it shows only the icons whose item
 * is flagged as in use. Icon j belongs to item j, which relies on the list keeping its Start-time
 * count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UseItemIcons : MonoBehaviour
{
    public Text _onitemCoinButton;
    public List<GameObject> _useItemIcon = new List<GameObject>();

    void Start()
    {
        for (int j = 0; j <= UserDatas.UserData.GameItem.Count - 1; j++)
        {
            var go = (GameObject)Instantiate(Resources.Load("Prefabs/ItemIcon" + UserDatas.UserData.GameItem[j].SpriteNo));
            // Passing false keeps the prefab's local layout under the new parent.
            go.transform.SetParent(gameObject.transform, false);
            go.SetActive(false);
            _useItemIcon.Add(go);
        }
    }

    void Update()
    {
        for (int j = 0; j <= UserDatas.UserData.GameItem.Count - 1; j++)
        {
            if (UserDatas.UserData.GameItem[j].UseFlg)
            {
                _useItemIcon[j].SetActive(true);
            }
            else
            {
                _useItemIcon[j].SetActive(false);
            }
        }
    }
}
