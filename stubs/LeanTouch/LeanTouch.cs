// Stand-in for Lean Touch (Carlos Wilkes, Unity asset): the fingers down and their events, fed by the host through Down/Drag/Up.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lean
{
    public class LeanFinger
    {
        public int Index;
        public Vector2 StartScreenPosition;
        public Vector2 LastScreenPosition;
        public Vector2 ScreenPosition;

        // Distance moved since the finger went down, in screen pixels (the stand-in's scaling factor is 1).
        public float ScaledTotalDeltaMagnitude
        {
            get { return (this.ScreenPosition - this.StartScreenPosition).magnitude; }
        }

        public Vector3 GetWorldPosition(float distance, Camera camera = null)
        {
            return ToWorld(this.ScreenPosition, distance, camera);
        }

        public Vector3 GetStartWorldPosition(float distance, Camera camera = null)
        {
            return ToWorld(this.StartScreenPosition, distance, camera);
        }

        static Vector3 ToWorld(Vector2 screen, float distance, Camera camera)
        {
            if (camera == null)
            {
                camera = Camera.main;
            }
            return camera.ScreenToWorldPoint(new Vector3(screen.x, screen.y, distance));
        }
    }

    public class LeanTouch : MonoBehaviour
    {
        // The fingers touching the screen now.
        public static List<LeanFinger> Fingers = new List<LeanFinger>();

        public static event Action<LeanFinger> OnFingerDown;
        public static event Action<LeanFinger> OnFingerUp;
        public static event Action<LeanFinger> OnFingerDrag;

        // Raised while two fingers move: the fingers' distance now over their distance before.
        public static event Action<float> OnPinch;

        // Host API: a finger touches the screen.
        public static void Down(int index, Vector2 screenPos)
        {
            Fingers.RemoveAll(f => f.Index == index);
            var finger = new LeanFinger { Index = index, StartScreenPosition = screenPos, LastScreenPosition = screenPos, ScreenPosition = screenPos };
            Fingers.Add(finger);
            if (OnFingerDown != null)
            {
                OnFingerDown(finger);
            }
        }

        // Host API: a finger moves.
        public static void Drag(int index, Vector2 screenPos)
        {
            var finger = Fingers.Find(f => f.Index == index);
            if (finger == null)
            {
                return;
            }
            float before = PinchDistance();
            finger.LastScreenPosition = finger.ScreenPosition;
            finger.ScreenPosition = screenPos;
            if (OnFingerDrag != null)
            {
                OnFingerDrag(finger);
            }
            float now = PinchDistance();
            if (Fingers.Count >= 2 && before > 0f && OnPinch != null)
            {
                OnPinch(now / before);
            }
        }

        // Host API: a finger leaves the screen.
        public static void Up(int index, Vector2 screenPos)
        {
            var finger = Fingers.Find(f => f.Index == index);
            if (finger == null)
            {
                return;
            }
            finger.LastScreenPosition = finger.ScreenPosition;
            finger.ScreenPosition = screenPos;
            if (OnFingerUp != null)
            {
                OnFingerUp(finger);
            }
            Fingers.Remove(finger);
        }

        static float PinchDistance()
        {
            return Fingers.Count >= 2 ? Vector2.Distance(Fingers[0].ScreenPosition, Fingers[1].ScreenPosition) : 0f;
        }
    }
}
