/*
 * Serializable pairing of a lookup key with the config state holding its string lists.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MConfigData
{
    public MConfigState configState = null;
    public string sKey = string.Empty;

    private MConfigData()
    {
        sKey = string.Empty;
        configState = null;
    }
}
