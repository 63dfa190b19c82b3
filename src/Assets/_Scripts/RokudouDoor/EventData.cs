/*
 * Plain holder pairing a data string with a click-wait flag.
 */
using UnityEngine;

public class EventData 
{
	public string data;
	public bool clickWaitFlag;
}
