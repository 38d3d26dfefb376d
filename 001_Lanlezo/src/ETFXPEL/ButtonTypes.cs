/*
 * Button roles for stepping back or forward; zero is NotDefined, so an unassigned field reads as
 * unset.
 */
using UnityEngine;

namespace ETFXPEL
{
    public enum ButtonTypes
    {
        NotDefined=0,
        Previous,
        Next
    };
}
