/*
 * Exercises editor and data helpers directly on bare GameObjects, plus one level run driven by
 * host commands. CopyTransform is checked for copying poses by array index. EasyPrefabExData is
 * checked for recording and restoring named fields and for its Vector3 array text format.
 * OneDayItem is checked for which reward events and callbacks it fires.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class EditorTests : GameTest
{
    [Fact]
    public void CopyMovesEachOldObjectToItsCopy()
    {
        CopyTransform copy = new GameObject().AddComponent<CopyTransform>();
        copy.oldGames = new[] { new GameObject(), new GameObject() };
        // copiedGames is one entry longer than oldGames, and only index 1 is given a pose, so the
        // test expects Copy to pair entries by index without failing on the unmatched third copy.
        copy.copiedGames = new[] { new GameObject(), new GameObject(), new GameObject() };
        copy.copiedGames[1].transform.position = new Vector3(1, 2, 3);
        copy.copiedGames[1].transform.eulerAngles = new Vector3(0, 90, 0);
        copy.Copy();
        Assert.Equal(new Vector3(1, 2, 3), copy.oldGames[1].transform.position);
        Assert.Equal(new Vector3(0, 90, 0), copy.oldGames[1].transform.eulerAngles);
    }

    [Fact]
    public void LevelSignTriggerLogsWhateverEnters()
    {
        // Enters the first career level and fires SignTrigger with Good1; the assert only checks
        // that the fixed marker text reached the captured console log.
        Run("call Cover.CareerSelected", "call Cover.PlayButtonClicked", "trigger SignTrigger Good1");
        Assert.Contains("hhhhhh", log.ToString());
    }

    /// <summary>
    /// RegisterValue names these public fields by string, so each field name must match the second
    /// argument of its RegisterValue call.
    /// </summary>
    public class SavedData : EasyPrefabExData
    {
        public bool open;
        public float speed;
        public int count;
        public string label;
    }

    [Fact]
    public void ExDataRecordsAndSetsFieldsBack()
    {
        SavedData data = new GameObject().AddComponent<SavedData>();
        data.RegisterValue(true, "open");
        data.RegisterValue(2.5f, "speed");
        data.RegisterValue(7, "count");
        data.RegisterValue("bus", "label");
        // dataList keeps registration order, so index 1 is the float, recorded under its full CLR
        // type name.
        Assert.Equal("System.Single", data.dataList[1].type);
        // Feeding the recorded list back through SetExData writes each value into the field of the
        // same name, which the four asserts below read.
        data.SetExData(data.dataList);
        Assert.True(data.open);
        Assert.Equal(2.5f, data.speed);
        Assert.Equal(7, data.count);
        Assert.Equal("bus", data.label);
        // The test expects GetExData to leave dataList empty for this subclass, so the four
        // entries added above do not survive it.
        data.GetExData();
        Assert.Empty(data.dataList);
    }

    [Fact]
    public void Vector3ArraysRoundTripAndRejectBadVectors()
    {
        Vector3[] vectors = { new Vector3(1, 2, 3), new Vector3(4.5f, 5, 6) };
        string text = EasyPrefabExData.SerializeVector3Array(vectors);
        // Components are separated by single spaces and vectors by a bar; whole floats print
        // without decimals and 4.5 stays 4.5.
        Assert.Equal("1 2 3|4.5 5 6", text);
        Assert.Equal(vectors, EasyPrefabExData.DeserializeVector3Array(text));
        // Empty text yields an empty array rather than one zero vector.
        Assert.Empty(EasyPrefabExData.DeserializeVector3Array(""));
        // A two-component vector throws even though the six numbers would fill two vectors.
        Assert.Throws<FormatException>(() => EasyPrefabExData.DeserializeVector3Array("1 2|3 4 5"));
    }

    [Fact]
    public void OneDayItemInvokesTheRewardsAsked()
    {
        OneDayItem item = new GameObject().AddComponent<OneDayItem>();
        List<string> got = new List<string>();
        item.todayReward = new UnityEvent();
        item.todayReward.AddListener(() => got.Add("today"));
        item.watchADsReward = new UnityEvent();
        item.watchADsReward.AddListener(() => got.Add("ad"));
        // Between them, the three InvokeRewardEvent calls must fire the today and ad events twice
        // each, alternating, before the two callbacks run.
        item.InvokeRewardEvent();
        item.InvokeRewardEvent(false, true);
        item.InvokeRewardEvent(true, true);
        item.GetNomalReward(() => got.Add("normal"));
        item.GetADsReward(() => got.Add("ads"));
        Assert.Equal(new[] { "today", "ad", "today", "ad", "normal", "ads" }, got);
    }
}
