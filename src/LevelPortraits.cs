/*
 * Groups the Portrait objects of one level into a stack that slides between a compact fan beside
 * the level's button and a tall column above it. AddPortrait sets the stack up on the first
 * portrait, placing this object on the button found by name, and subscribes to each portrait's
 * click event. Any click flips the state, and Update then moves every portrait each frame, with
 * extentedTime as the shared progress. Portrait text is turned on only once the stack is fully
 * extended, and off as soon as it starts retracting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelPortraits : MonoBehaviour
{
    /// <summary>
    /// Length in seconds of a full extend or retract; extentedTime always stays between 0 and this
    /// value.
    /// </summary>
    private const float TIME_TO_EXTEND = 1.0f;
    private const float DEC_X = 0.15f;
    private const float DEC_Y = 0.15f;
    private const float EXT_DEC_Y = 0.85f;
    private const float DEC_Z = -0.2f;

    private enum LevelPortraitsState
    {
        UNEXTENDED,
        EXTENDING,
        UNEXTENDING,
        EXTENDED,
    }

    private LevelPortraitsState state;

    private float extentedTime;

    private List<Portrait> portraitList;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (state == LevelPortraitsState.EXTENDING)
            UpdateExtending();
        else if (state == LevelPortraitsState.UNEXTENDING)
            UpdateUnextending();
    }

    /// <summary>
    /// Each portrait follows its own straight path from its fan slot to its column slot, eased by
    /// SmoothStep; for example extentedTime 0.5 gives t = 0.5, so it sits halfway with slow start
    /// and end.
    /// </summary>
    private void UpdatePosition()
    {
        for (int i = 0; i < portraitList.Count; i++)
            portraitList[i].transform.position = Vector3.Lerp(GetInitialPosition(i), GetExtendedPosition(i), Mathf.SmoothStep(0.0f, 1.0f, extentedTime / TIME_TO_EXTEND));
    }

    private void EnableAllPortraitsText(bool b)
    {
        for (int i = 0; i < portraitList.Count; i++)
            portraitList[i].SetTextEnable(b);
    }

    private void UpdateExtending()
    {
        // Positions are applied before time advances, so the frame that passes the end needs the
        // clamp and second UpdatePosition below to land exactly on the end slots.
        UpdatePosition();

        extentedTime += Time.deltaTime;

        // If deltaTime overshoots, extentedTime is clamped back to TIME_TO_EXTEND and positions
        // are applied again, so the column ends exactly in place before the text shows.
        if (extentedTime > TIME_TO_EXTEND)
        {
            extentedTime = TIME_TO_EXTEND;
            UpdatePosition();
            state = LevelPortraitsState.EXTENDED;
            EnableAllPortraitsText(true);
        }
    }

    private void UpdateUnextending()
    {
        UpdatePosition();

        extentedTime -= Time.deltaTime;

        // Mirror of extending: clamping to zero and reapplying positions puts every portrait back
        // exactly in its fan slot.
        if (extentedTime < 0)
        {
            extentedTime = 0.0f;
            UpdatePosition();
            state = LevelPortraitsState.UNEXTENDED;
            EnableAllPortraitsText(false);
        }
    }

    /// <summary>
    /// If no object named "Button_" plus the level string exists, this object keeps its current
    /// position, and every slot is measured from it.
    /// </summary>
    private void Init(Portrait portrait)
    {
        portraitList = new List<Portrait>();

        state = LevelPortraitsState.UNEXTENDED;

        String str = "Button_" + LevelSelectManager.GetStringLevel(portrait.GetLevel());
        GameObject buttonLevel = GameObject.Find(str);

        if (buttonLevel != null)
            transform.position = new Vector3(buttonLevel.transform.position.x, buttonLevel.transform.position.y, portrait.transform.position.z);
    }

    public void AddPortrait(Portrait portrait)
    {
        // The first portrait triggers Init, so portraitList is never null after this point.
        if (portraitList == null)
            Init(portrait);

        // A duplicate is ignored, so a portrait is never subscribed twice to the click event.
        if (portraitList.Contains(portrait))
        {
            Debug.Log("Portrait déjà existant");
            return;
        }

        Debug.Log("Add New Portrait");

        portraitList.Add(portrait);

        // SetInitialPosition uses Count - 1 as the index, so it must come after Add.
        SetInitialPosition(portrait);

        portrait.eventOnClick += OnMouseUp;
    }

    private void OnMouseUp(UnityEngine.Object o, int t)
    {
        // A click during a move reverses direction from the current extentedTime rather than
        // restarting, so the stack turns back smoothly.
        if (state == LevelPortraitsState.EXTENDING || state == LevelPortraitsState.EXTENDED)
        {
            EnableAllPortraitsText(false);
            state = LevelPortraitsState.UNEXTENDING;
        }
        else if (state == LevelPortraitsState.UNEXTENDING || state == LevelPortraitsState.UNEXTENDED)
            state = LevelPortraitsState.EXTENDING;

        Debug.Log("STATE : " + state.ToString());
    }

    private void SetInitialPosition(Portrait portrait)
    {
        portrait.transform.position = GetInitialPosition(portraitList.Count - 1);
    }

    /// <summary>
    /// The column rises above the anchor; for example index 1 gets y + 1.85 and z - 0.2.
    /// </summary>
    private Vector3 GetExtendedPosition(int pos)
    {
        Vector3 newPos = transform.position;
        newPos.z += DEC_Z * pos;
        newPos.y += 1 + EXT_DEC_Y * pos;
        return newPos;
    }

    private Vector3 GetInitialPosition(int pos)
    {
        Vector3 newPos = transform.position;

        // The fan leans toward x = 0: left of the anchor when x > 0, otherwise right. For example
        // index 2 with x > 0 gives x - 1.05, y + 0.8, z - 0.4.
        if (transform.position.x > 0)
            newPos.x += -0.75f - DEC_X * pos;
        else
            newPos.x += 0.75f + DEC_X * pos;

        newPos.y += 0.5f + DEC_Y * pos;
        newPos.z += DEC_Z * pos;

        return newPos;
    }
}
