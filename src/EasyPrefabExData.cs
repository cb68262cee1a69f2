/*
 * Stores a component's extra data as a list of name, type-name and text records, and writes such
 * records back onto its public fields by reflection. GetExData as written only clears dataList.
 * Each RegisterValue call appends one record, so a fill pass is a clear followed by one
 * RegisterValue per value. SetExData reads a record list and parses each text into the field of
 * the same name. Two static helpers turn a Vector3 array into text and back.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;
using System;

/// <summary>
/// One stored value. type holds the runtime full type name, and SetExData compares it against exact
/// strings.
/// </summary>
[System.Serializable]
/// <summary>
/// 用于数据存储的字符数据类型
/// </summary>
public class EasyPrefabsStringData
{
    public string Name;
    public string type;
    public string value;
}

/// <summary>
/// 继承该类进行对EasyPrefab的扩展数据的添加
/// </summary>
public class EasyPrefabExData:MonoBehaviour
{
    [HideInInspector]
    public List<EasyPrefabsStringData> dataList = new List<EasyPrefabsStringData>();


    /// <summary>
    /// 获得对应prefab的扩展数据，由子类继承
    /// </summary>
    public virtual void GetExData() { dataList.Clear();}
    /// <summary>
    /// 设置对应prefab的扩展数据（赋值，及功能触发）
    /// </summary>
    /// <param name="list"></param>
    public virtual void SetExData(List<EasyPrefabsStringData> list)
    {
        // Each Name must match a public instance field on the runtime type. Records whose type is
        // not one of the four names checked below are skipped without error.
        for (int i = 0; i < list.Count; i++)
        {
            if(list[i].type== "System.Boolean")
            {
                this.GetType().GetField(list[i].Name).SetValue(this,bool.Parse( list[i].value));
            }
            if (list[i].type == "System.Single")
            {
                this.GetType().GetField(list[i].Name).SetValue(this, float.Parse(list[i].value));
            }
            if (list[i].type == "System.Int32")
            {
                this.GetType().GetField(list[i].Name).SetValue(this, int.Parse(list[i].value));
            }
            if (list[i].type == "System.String")
            {
                this.GetType().GetField(list[i].Name).SetValue(this, list[i].value);
            }
        }
    }
    /// <summary>
    /// 值注册获取函数（需要自行手动调用才可以，每次获取扩展数据一次都需要调用）
    /// </summary>
    public void RegisterValue<T>(T addValue, string variable)
    {
        EasyPrefabsStringData easyPrefabsData = new EasyPrefabsStringData();
        easyPrefabsData.Name = variable;
        // For example, RegisterValue(3, "hp") stores type "System.Int32" and value "3", which
        // SetExData's int branch parses back.
        easyPrefabsData.type = addValue.GetType().FullName;
        easyPrefabsData.value = addValue.ToString();
        dataList.Add(easyPrefabsData);
    }

   
    /// <summary>
    /// 扩展：用于序列化Vector3[]类型
    /// </summary>
    /// <param name="aVectors"></param>
    /// <returns></returns>
    public static string SerializeVector3Array(Vector3[] aVectors)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (var v in aVectors)
        {
            sb.Append(v.x).Append(" ")
              .Append(v.y).Append(" ")
              .Append(v.z).Append("|");
        }
        // Drops the trailing separator, so (1,2,3) and (4,5,6) become "1 2 3|4 5 6". An empty
        // array gives an empty string.
        if (sb.Length > 0)
            sb.Remove(sb.Length - 1, 1);
        return sb.ToString();
    }

    /// <summary>
    /// 扩展：用于反序列化Vector3[]类型
    /// </summary>
    /// <param name="aData"></param>
    /// <returns></returns>
    public static Vector3[] DeserializeVector3Array(string aData)
    {
        // This matches the empty output of SerializeVector3Array. Without it, splitting "" gives
        // one empty token and the three-component check throws.
        if (aData == string.Empty)
            return new Vector3[0];
        string[] tokens = aData.Split('|');
        var res = new Vector3[tokens.Length];
        for (var i = 0; i < tokens.Length; i++)
        {
            var t = tokens[i].Split(' ');
            if (t.Length != 3)
                throw new FormatException("component count mismatch. Expected 3 components but got " + t.Length);
            res[i] = new Vector3(
                float.Parse(t[0]),
                float.Parse(t[1]),
                float.Parse(t[2])
            );
        }
        return res;
    }

}
