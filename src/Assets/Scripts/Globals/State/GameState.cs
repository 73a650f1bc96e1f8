/*
 * One player's lobby choices: controller id, input mode, hero and costume.
 */
using UnityEngine;

public class ActivePlayer
{
    public int controller_id;
    public bool using_controller;
    public HeroType hero;
    public CostumeType costume;

    public ActivePlayer() {}
}
