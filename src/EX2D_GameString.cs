/*
 * At Start, fills the sibling exSpriteFont with GameString's text for GameStringKey.
 */
using UnityEngine;

public class EX2D_GameString : MonoBehaviour 
{
	
    public string GameStringKey;
    
	// Use this for initialization
	void Start () 
    {
        GetComponent<exSpriteFont>().text = GameString.GetString(GameStringKey);
	}
}
