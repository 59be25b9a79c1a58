/*
 * Lets the player paint the block under them in one of three colours and persists these marks per
 * level. Placing a mark needs a spare marker, recolours the block, spends one marker and stores
 * the colour in MarkersModel under a key built from the block's normolizedPosition. DestroyMarker
 * builds the same key to remove the record and revert the colour. Start reapplies every saved
 * marker for the current level.
 */
using System;
using UnityEngine;

public class MarkerController : Singleton<MarkerController>
{
    public Color color1 = Color.blue;
    public Color color2 = Color.green;
    public Color color3 = Color.magenta;


    void Start()
    {
        RestoreMarkers();
    }

    /// <summary>
    /// Only this colour's variant returns the success flag; the other two discard it.
    /// </summary>
    public bool PlaceMarkerColor1()
    {
        return PlaceMarker(color1);
    }
    public void PlaceMarkerColor2()
    {
        PlaceMarker(color2);
    }
    public void PlaceMarkerColor3()
    {
        PlaceMarker(color3);
    }

    public bool PlaceMarker(Color color)
    {
        if (Singleton<PlayerInfoModel>.Instance.playerInfo.markersAmount > 0)
        {
            string curLevelName = Singleton<MazeManager>.Instance.currentLevelName;
            Block curBlock = Singleton<MazeManager>.Instance.ChangeBlockColorByWorldPosition(transform.position, color);

            // When no block is found, the method returns before any sound is played or marker is
            // used.
            if(curBlock == null)
                return false;

            Singleton<AudioController>.Instance.PlayOneShotSound("marker");
            Singleton<PlayerInfoModel>.Instance.UseMarker();

            var blockKey = curBlock.normolizedPosition;
            // The key has the form "x_y_z"; DestroyMarker must build it the same way or removal
            // will never match.
            string blockKeyStr = String.Format("{0}_{1}_{2}", blockKey.x, blockKey.y, blockKey.z);

            Singleton<MarkersModel>.Instance.AddMarker(blockKeyStr, color);

            return true;
        }
        return false;
    }

    public void DestroyMarker()
    {
        Block curBlock = Singleton<MazeManager>.Instance.GetBlockByWorldPosition(transform.position);
        if (curBlock == null)
            return;

        var blockKey = curBlock.normolizedPosition;
        string blockKeyStr = String.Format("{0}_{1}_{2}", blockKey.x, blockKey.y, blockKey.z);

        // The colour is reverted only when the model actually held a marker for this block.
        if (Singleton<MarkersModel>.Instance.RemoveMarker(blockKeyStr))
        {
            curBlock.RevertBaseColor();
        }
    }

    public void RestoreMarkers()
    {
        Singleton<MarkersModel>.Instance.LoadMarkersForCurrentLevel();
        foreach (var marker in Singleton<MarkersModel>.Instance.currentLevelMarkers)
        {
            Singleton<MazeManager>.Instance.ChangeBlockColorByWorldPosition(marker.blockKey, new Color(marker.colorR, marker.colorG, marker.colorB, marker.colorA));
        }
    }
}
