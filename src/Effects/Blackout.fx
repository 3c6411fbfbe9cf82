// The plainest working effect: the quad's vertices (-0.5 to 0.5) are stretched over the screen,
// keeping their colour and texture coordinate; the texture stages do the rest.
float4x4 worldViewProj;
float appTime;

struct VS_OUTPUT
{
	float4 Pos : POSITION;
	float4 Color : COLOR0;
	float2 UV : TEXCOORD0;
};

VS_OUTPUT VS(float2 vPos : POSITION, float4 vColor : COLOR0, float2 vUV : TEXCOORD0)
{
	VS_OUTPUT lOut;
	lOut.Pos = mul(float4(vPos * 2, 0.5, 1), worldViewProj);
	lOut.Color = vColor;
	lOut.UV = vUV;
	return lOut;
}

technique textured
{
	pass P0
	{
		VertexShader = compile vs_1_1 VS();
	}
}
