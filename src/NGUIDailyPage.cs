/*
 * Start and Update are both empty, so attaching this component adds no behaviour.
 */
using UnityEngine;

public class NGUIDailyPage : MonoBehaviour
{//每日签到的显示页面，使用NGUI进行UI显示
    void Start()
    {

    }

    void Update()
    {

    }
}
