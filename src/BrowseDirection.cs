/*
 * Two-valued enum naming a browsing direction, forward or backward.
 */
using UnityEngine;

public enum BrowseDirection
{
	forward,backward
};
