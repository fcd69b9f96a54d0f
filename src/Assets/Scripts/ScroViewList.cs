/*
 * Keeps a pool of button cells cloned from a prefab and shows one cell per data item, reusing
 * earlier clones. UpdateShow adds a cell only when an index has none yet, then activates each used
 * cell and fills it through CellData and onUpdateDelegate, and finally hides the surplus. Each
 * clone's button passes its current CellData to onClickDelegate. UpdateCellPrefab destroys the
 * whole pool when the prefab changes, so later cells come from the new one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public delegate void ScroViewUpdateDelegate(ScroViewCell cell, CellDataInfo dataInfo);

[RequireComponent(typeof(Button))]
public class ScroViewCell : MonoBehaviour
{
    public CellDataInfo CellData { get; set; }
}

/// <summary>
/// 滚动列表: 每条数据一个cell, cell 从预制体复制并复用
/// </summary>
public class ScroViewList : MonoBehaviour
{
    [SerializeField]
    private ScroViewCell cellPrefab;

    private List<ScroViewCell> cellList = new List<ScroViewCell>();

    public int SpaceRow { get; set; }

    public ScroViewUpdateDelegate onUpdateDelegate;
    public CellClickDelegate onClickDelegate;

    public void InitInfo()
    {
        // Instantiate copies the inactive state, so clones start hidden until UpdateShow activates
        // them.
        cellPrefab.gameObject.SetActive(false);
    }

    public void UpdateCellPrefab(ScroViewCell prefab)
    {
        if (cellPrefab != prefab)
        {
            RemoveAllCell();
            cellPrefab = prefab;
        }
    }

    public void UpdateShow(List<CellDataInfo> list, bool isReset)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (cellList.Count <= i)
            {
                cellList.Add(CreateCell(i));
            }
            ScroViewCell cell = cellList[i];
            cell.gameObject.SetActive(true);
            cell.CellData = list[i];
            if (onUpdateDelegate != null)
            {
                onUpdateDelegate(cell, list[i]);
            }
        }
        // Surplus cells are hidden, not destroyed: 5 pooled cells and 3 items leave indexes 3 and
        // 4 inactive for reuse.
        for (int i = list.Count; i < cellList.Count; i++)
        {
            cellList[i].gameObject.SetActive(false);
        }
    }

    private ScroViewCell CreateCell(int index)
    {
        ScroViewCell cell = Instantiate(cellPrefab);
        cell.gameObject.name = index.ToString();
        cell.transform.SetParent(transform);
        // CellData is read at click time, so a reused cell reports the item it shows now.
        cell.GetComponent<Button>().onClick.AddListener(() =>
        {
            if (onClickDelegate != null)
            {
                onClickDelegate(cell.CellData);
            }
        });
        return cell;
    }

    public void HideAllCell()
    {
        for (int i = 0; i < cellList.Count; i++)
        {
            cellList[i].gameObject.SetActive(false);
        }
    }

    public void RemoveAllCell()
    {
        for (int i = 0; i < cellList.Count; i++)
        {
            Destroy(cellList[i].gameObject);
        }
        cellList.Clear();
    }
}
