/*
 * Holds a static class whose one method, A, takes no arguments and does nothing.
 */
namespace DrasaZa.SevenCow
{
    using System.Security.Cryptography;
    using UnityEngine;
    using UnityEngine.Networking;

    public static class SevenCowFunc
    {
        public static void A() { }
    }
}
