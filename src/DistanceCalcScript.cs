/*
 * Decides whether two transforms are within interaction range, using only their x and z
 * coordinates.
 */
using UnityEngine;

public static class DistanceCalcScript {
    //alle maße jetzt in metern umgerechnet.
    public static float maxInteractionRadius = 4f;

    //Distanz-Berechnung
    private static float distFrom(float x1, float z1, float x2, float z2)
    {
        // This is the haversine formula with x and z taken as degrees. c is the central angle in
        // radians, and it is scaled by maxInteractionRadius * 10, which is 40. Equal positions
        // give 0, and the range test passes while c ≤ 0.1 rad.
        var dLat = Mathf.Deg2Rad * (x2 - x1);
        var dLong = Mathf.Deg2Rad * (z2 - z1);
        var a = Mathf.Sin(dLat / 2) * Mathf.Sin(dLat / 2) +
                Mathf.Sin(dLong / 2) * Mathf.Sin(dLong / 2) * Mathf.Cos(x1 * Mathf.Deg2Rad) * Mathf.Cos(x2 * Mathf.Deg2Rad);
        var c = 2 * Mathf.Asin(Mathf.Sqrt(a));
        float dist = maxInteractionRadius * c * 10;
        return dist;
    }

    public static bool isHandInRange(Transform transform1, Transform transform2)
    {
        float x1 = transform1.position.x;
        float z1 = transform1.position.z;

        float x2 = transform2.position.x;
        float z2 = transform2.position.z;

        bool handInRange = distFrom(x1, z1, x2, z2) <= maxInteractionRadius;
        return handInRange;
    }
}
