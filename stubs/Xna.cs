// Stand-in for the parts of the Microsoft XNA Framework 3.1 that the game calls. XNA is not served
// by any package registry here. The vector math is real; the game pad and the sound card are
// devices, so they are plain stand-ins: no pad is plugged in until GamePad.setState plugs one in, and a
// cue is only printed.
using System;

namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex { One, Two }

    public struct Vector2
    {
        public float X, Y;
    }

    public struct Vector3
    {
        public float X, Y, Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Vector3 Zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public float Length()
        {
            return (float)Math.Sqrt(X * X + Y * Y + Z * Z);
        }

        // A zero vector gives NaN components, as in XNA.
        public void Normalize()
        {
            float length = Length();
            X /= length;
            Y /= length;
            Z /= length;
        }

        public static float Dot(Vector3 a, Vector3 b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        public static void Dot(ref Vector3 a, ref Vector3 b, out float result)
        {
            result = Dot(a, b);
        }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Vector3 operator -(Vector3 a)
        {
            return new Vector3(-a.X, -a.Y, -a.Z);
        }

        public static Vector3 operator *(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X * b.X, a.Y * b.Y, a.Z * b.Z);
        }

        public static Vector3 operator *(Vector3 a, float f)
        {
            return new Vector3(a.X * f, a.Y * f, a.Z * f);
        }

        public static Vector3 operator /(Vector3 a, float f)
        {
            return new Vector3(a.X / f, a.Y / f, a.Z / f);
        }
    }
}

namespace Microsoft.Xna.Framework.Graphics
{
    public struct Color
    {
        public byte R, G, B, A;

        public Color(byte r, byte g, byte b)
            : this(r, g, b, (byte)255)
        {
        }

        public Color(byte r, byte g, byte b, byte a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }
    }
}

namespace Microsoft.Xna.Framework.Input
{
    public enum ButtonState { Released, Pressed }

    public struct GamePadButtons
    {
        public ButtonState X, Y, B, Start, LeftShoulder, RightShoulder;
    }

    public struct GamePadTriggers
    {
        public float Left, Right;
    }

    public struct GamePadThumbSticks
    {
        public Vector2 Left;
    }

    public struct GamePadState
    {
        public bool IsConnected;
        public GamePadButtons Buttons;
        public GamePadTriggers Triggers;
        public GamePadThumbSticks ThumbSticks;
    }

    public static class GamePad
    {
        private static GamePadState[] mStates = new GamePadState[2];
        private static float[,] mVibration = new float[2, 2];

        public static GamePadState GetState(PlayerIndex index)
        {
            return mStates[(int)index];
        }

        public static bool SetVibration(PlayerIndex index, float leftMotor, float rightMotor)
        {
            mVibration[(int)index, 0] = leftMotor;
            mVibration[(int)index, 1] = rightMotor;
            return mStates[(int)index].IsConnected;
        }

        // Stand-in only: what a pad holds, as a player or a test would set it; a state whose
        // IsConnected is true plugs the pad in.
        public static void setState(PlayerIndex index, GamePadState state)
        {
            mStates[(int)index] = state;
        }

        // Stand-in only: the last motor speed set for a pad, 0 for the left motor, 1 for the right.
        public static float getVibration(PlayerIndex index, int motor)
        {
            return mVibration[(int)index, motor];
        }
    }
}

namespace Microsoft.Xna.Framework.Audio
{
    // No sound card is used: the XACT files are neither read nor shipped.
    public class AudioEngine
    {
        public AudioEngine(string settingsFile)
        {
        }
    }

    public class WaveBank
    {
        public WaveBank(AudioEngine engine, string waveBankFile)
        {
        }
    }

    public class SoundBank
    {
        public SoundBank(AudioEngine engine, string soundBankFile)
        {
        }

        public void PlayCue(string name)
        {
            Console.WriteLine(name);
        }
    }
}

// Imported by the game's files and not used.
namespace Microsoft.Xna.Framework.Content { }
namespace Microsoft.Xna.Framework.GamerServices { }
namespace Microsoft.Xna.Framework.Media { }
namespace Microsoft.Xna.Framework.Storage { }
namespace UWBGL_WinForms_Lib1 { }
