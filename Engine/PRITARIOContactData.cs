/*
 * Plain record for one contact between two bodies: normal, contact points, depth and two flags.
 */
using Microsoft.Xna.Framework;


namespace PRITARIO
{
    public struct PRITARIOContactData
    {
        public Vector2 normal;
        public Vector2 localContactA;
        public Vector2 localContactB;
        public Vector2 worldContact;
        public float depth;
        public bool collision;
        public bool flip;
    }


}
