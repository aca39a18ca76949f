using System.Collections.Generic;
using UnityEngine;

/// Builds a rope of linked bodies from copies of a link prefab.
public class Rope2D
{
    /// Links from start to end under parent, each hinged to the one before; fixed ends don't move.
    /// linksPerUnit sets how many links a unit of length gets.
    public List<Rigidbody2D> CreateRope(GameObject parent, GameObject linkPrefab, Vector3 start, Vector3 end,
        bool fixStart, bool fixEnd, bool alignLinks, float linksPerUnit)
    {
        var links = new List<Rigidbody2D>();
        var dir = end - start;
        int num = Mathf.Max(2, Mathf.CeilToInt(dir.magnitude * linksPerUnit));
        var rotation = alignLinks
            ? Quaternion.Euler(0f, 0f, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg)
            : Quaternion.identity;

        Rigidbody2D previous = null;
        for (int i = 0; i < num; ++i)
        {
            var pos = Vector3.Lerp(start, end, i / (float)(num - 1));
            var link = Object.Instantiate(linkPrefab, pos, rotation, parent.transform);
            var body = link.GetComponent<Rigidbody2D>();
            body.isKinematic = (fixStart && i == 0) || (fixEnd && i == num - 1);
            if (previous != null)
            {
                var joint = link.AddComponent<HingeJoint2D>();
                joint.connectedBody = previous;
            }
            links.Add(body);
            previous = body;
        }
        return links;
    }
}
