/*
 * One translation entry: a key with its English and Italian text.
 */
using UnityEngine;

public class Lev5BaseLanguageClass {
	
	
	public Lev5BaseLanguageClass() { }
	
	public string Key {get; set;}
	public string ValueEN {get; set;}
	public string ValueIT {get; set;}
}
