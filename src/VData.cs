/*
 * Vertex layout: a 2D position, a four-component colour and texture coordinates.
 */
using Microsoft.DirectX;

namespace EvraLix.FlipShow
{
    public struct VData
    {
        public Vector2 Vert;
        public Vector4 Color;
		public Vector2 UV;
    }
}
