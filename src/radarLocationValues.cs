/*
 * Nine grid positions, row by row from top-left, plus custom.
 */
using System;
using UnityEngine;

[Serializable]
public enum radarLocationValues
{
	topLeft = 0,
	topCenter = 1,
	topRight = 2,
	middleLeft = 3,
	middleCenter = 4,
	middleRight = 5,
	bottomLeft = 6,
	bottomCenter = 7,
	bottomRight = 8,
	custom = 9,
}
