// A plain stand-in for Cinemachine, a Unity package, not the package: the virtual camera is a switch, an impulse a count.
using System;
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : Behaviour { }

    public class CinemachineImpulseSource : Behaviour
    {
        // Stands for the camera shake: read by the host.
        [NonSerialized] public int impulses;

        public void GenerateImpulse() { impulses++; }
    }
}
