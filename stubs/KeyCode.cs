// Stand-in for UnityEngine.KeyCode: the keyboard's keys.
namespace UnityEngine
{
    public enum KeyCode
    {
        None, Space, Return, Escape,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }
}
