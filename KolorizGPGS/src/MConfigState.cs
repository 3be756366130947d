/*
 * Component holding string lists keyed by language kind. The dictionary starts null, so InitData
 * must run before the getters; in this base class it only creates an empty dictionary, once.
 */
using UnityEngine;
using System.Collections.Generic;

public class MConfigState : MonoBehaviour
{
    protected Dictionary<E_H_MULTILANGUAGE_KIND, List<string>> dataList = null;

    public virtual void InitData()
    {
        if(dataList == null)
        {
            dataList = new Dictionary<E_H_MULTILANGUAGE_KIND, List<string>>();
        }
    }

    public Dictionary<E_H_MULTILANGUAGE_KIND, List<string>> GetDataList()
    {
        return dataList;
    }

    public List<string> GetData(E_H_MULTILANGUAGE_KIND eKind)
    {
        // The indexer throws KeyNotFoundException for a kind with no entry.
        return GetDataList()[eKind];
    }

    private void OnDestroy()
    {
        if (dataList == null)
        {
            return;
        }

        dataList.Clear();
        dataList = null;
    }
}
