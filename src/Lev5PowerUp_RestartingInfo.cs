/*
 * Records a power-up's name with its start and end times.
 */
using UnityEngine;

public class Lev5PowerUp_RestartingInfo {
	
	public Lev5PowerUp_RestartingInfo()	{ }
	
		
		public System.DateTime StartTime {get; set;}
		public System.DateTime EndTime {get; set;}
		public string PowerUpName {get; set;}
}
