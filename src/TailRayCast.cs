/*
 * Holds one raycast's origin, direction and results; the two constants are single-bit layer masks
 * for layers 10 and 8.
 */
using UnityEngine;

public class TailRayCast
{
	public const int worldLayerMask = 1 << 10;
	public const int seedlayerMask = 1 << 8;

	public bool isWorldHit;
	public bool isSeedHit;
	public Vector3 direction;
	public Vector3 origin;
	public RaycastHit seedHitInfo;
	public RaycastHit seedHitInfoOpposite;
	public RaycastHit mapHitInfo;
	public float totalDistance;
	public Vector3 tensionLine;
	public Vector3 frontNormal;
	public float frontNormalDistance;
}
