using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace EvraLix.FlipShow
{
	public enum Direction
	{
		Left,
		Right,
		Up,
		Down 
	}

    /// <summary>
    /// Vertex data: a 2D position, an RGBA colour and a texture coordinate.
    /// </summary>
    public struct VData
    {
        public Vector2 Vert;
        public Vector4 Color;
		public Vector2 UV;
    }


}
