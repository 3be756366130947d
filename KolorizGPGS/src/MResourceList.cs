/*
 * Serializable named group of GameObjects; the constructor stores the name and starts with an
 * empty list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MResourceList
{
    [SerializeField]
    public string name;
    [SerializeField]
    public List<GameObject> resourceList;

    public MResourceList(string data)
    {
        name = data;
        resourceList = new List<GameObject>();
    }

}
