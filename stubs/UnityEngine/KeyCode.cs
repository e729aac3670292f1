// Stand-in for UnityEngine's KeyCode (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Return = 13,
        Escape = 27,
        Space = 32,
        A = 97,
        B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        F1 = 282,
        F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12
    }
}
