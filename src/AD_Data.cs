/*
 * Serializable containers: a list of items, each holding four string slots and one string.
 */
using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class AD_Data {
    [SerializeField]
    public List<AD_Item> m_Data;
    private AD_Data(){
        m_Data = new List<AD_Item>();
    }
}
[System.Serializable]
public class AD_Item
{
    public string[] ADID;
    public string OPENID;

    private AD_Item(){
        // All four slots start null until assigned.
        ADID = new string[4];
    }
}
