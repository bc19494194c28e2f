/*
 * Holds a begin and end time, both zero until assigned.
 */
using UnityEngine;
public class CTaiguShowTime  {
    public int BeginTime=0;
    public int EndTime=0;
}
