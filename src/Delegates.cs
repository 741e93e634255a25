/*
 * Declares delegate signatures for brick, button, plain, integer-valued and position-carrying
 * callbacks used across the game.
 */
using System;
using UnityEngine;

public delegate void BrickHandler(GameObject sender, Brick.BrickType t);
public delegate void ButtonHandler(Button button);
public delegate void Callback();
public delegate void EventHandler(UnityEngine.Object sender, int e);
public delegate void NoMoreGold(Vector3 pos);
