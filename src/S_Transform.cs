/*
 * Static helpers that spawn, parent, unparent, throw and retire objects for the interactables and
 * the shop. Parenting to the hand turns off gravity and freezes the Rigidbody, so the item stays
 * at its offset. The unparenting overloads that take a Rigidbody undo this and let physics act
 * again. Retired objects are not destroyed; they are parked, deactivated, under the scene object
 * named Trash Bin.
 */
using UnityEngine;

public static class S_Transform
{
    public static Transform InstantiateObject(Transform prefab, Vector3 pos, Quaternion rot)
    {
        Transform go = null;

        // With a null prefab nothing is spawned and null is returned.
        if (prefab)
        {
            go = GameObject.Instantiate(prefab, pos, rot);
        }
        return go;
    }

    public static GameObject InstantiateObject(GameObject prefab, Vector3 pos, Quaternion rot)
    {
        GameObject go = null;

        if (prefab)
        {
            go = GameObject.Instantiate(prefab, pos, rot);
        }
        return go;
    }

    public static Consumeable InstantiateObject(Consumeable prefab, Vector3 pos, Quaternion rot)
    {
        Consumeable go = null;

        if (prefab)
        {
            go = GameObject.Instantiate(prefab, pos, rot);
        }
        return go;
    }

    public static void MoveObjectToTrashBin(Transform go)
    {
        // This overload also disables the renderer and collider, so the object needs both
        // components, and it keeps the world position; the other overload snaps the object to the
        // bin's origin.
        go.GetComponent<MeshRenderer>().enabled = false;
        go.GetComponent<Collider>().enabled = false;
        go.transform.parent = GameObject.Find("Trash Bin").transform;

        go.gameObject.SetActive(false);
    }

    public static void MoveObjectToTrashBin(Transform go, float xPos, float yPos, float zPos)
    {
        go.transform.parent = GameObject.Find("Trash Bin").transform;

        go.localPosition = new Vector3(xPos, yPos, zPos);

        // A default Quaternion is all zeros, and normalized turns it into the identity rotation.
        go.localRotation = new Quaternion().normalized;

        go.gameObject.SetActive(false);
    }

    public static void MoveToParent(Transform go, Transform parent)
    {
        go.transform.parent = parent;
    }

    public static void MoveToParent(Transform go, Transform parent, float xPos, float yPos, float zPos)
    {
        go.transform.parent = parent;

        go.localPosition = new Vector3(xPos, yPos, zPos);

        go.rotation = new Quaternion();
    }

    public static void MoveToParent(Transform go, Transform parent, float xPos, float yPos, float zPos, Rigidbody rb)
    {
        go.transform.parent = parent;

        go.localPosition = new Vector3(xPos, yPos, zPos);

        go.rotation = new Quaternion();

        rb.useGravity = false;
        // With position and rotation frozen and gravity off, the held item stays fixed at its hand
        // offset.
        rb.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
    }

    public static void MoveToParent(Transform go, Transform parent, float xPos, float yPos, float zPos, float xScale, float yScale, float zScale, Rigidbody rb)
    {
        go.transform.parent = parent;

        go.localPosition = new Vector3(xPos, yPos, zPos);

        go.localScale = new Vector3(xScale, yScale, zScale);

        go.rotation = new Quaternion();

        rb.useGravity = false;
        rb.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
    }

    public static void RemoveFromParent(Transform go)
    {
        go.transform.parent = null;
    }

    public static void RemoveFromParent(Transform go, Rigidbody rb)
    {
        go.transform.parent = null;

        rb.useGravity = true;
        rb.constraints = RigidbodyConstraints.None;
    }

    public static void RemoveFromParent(Transform go, Rigidbody rb, float xScale, float yScale, float zScale)
    {
        // Scale is set before detaching, relative to the current parent, and detaching then keeps
        // that world size.
        go.transform.localScale = new Vector3(xScale, yScale, zScale);
        go.transform.parent = null;

        rb.useGravity = true;
        rb.constraints = RigidbodyConstraints.None;
    }

    // Throw object

    public static void RemoveFromParentAndThrowObject(Transform go, Transform throwParent, Rigidbody rb, float throwForce)
    {
        go.transform.parent = null;

        rb.useGravity = true;
        rb.constraints = RigidbodyConstraints.None;

        // Pushes along the parent's forward direction once, in the default Force mode, so a full
        // charge of 500 gives the hardest throw.
        rb.AddForce(throwParent.forward * throwForce);
    }
}
