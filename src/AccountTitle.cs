/*
 * Declares an internal enum with two values, CaldaTro and RaldeRen.
 */
using UnityEngine;

enum AccountTitle
{
	CaldaTro,RaldeRen
}
