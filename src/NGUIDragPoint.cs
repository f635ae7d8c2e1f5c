/*
 * A single indicator point tagged with num, which another component switches on or off through
 * show.
 */
using UnityEngine;

public class NGUIDragPoint : MonoBehaviour
{

    public int num;

   
    public void show(bool t)
    {
        this.gameObject.active = t;
    }
}
