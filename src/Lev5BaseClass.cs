/*
 * Holds a branch object, its screen side and whether it is free.
 */
using UnityEngine;

public class Lev5BaseClass {
	
	
	public Lev5BaseClass() { }
	
	public GameObject BranchControl {get; set;}
	public bool IsFree {get; set;}
	
	public Lev5Manager.ScreenSide BranchSide {get; set;}
}
