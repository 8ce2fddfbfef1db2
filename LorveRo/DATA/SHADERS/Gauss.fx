// Glow: blurs glowTexture with a 3x3 Gauss kernel.
float4x4 matViewProjection;
texture glowTexture;

sampler2D glowSampler = sampler_state
{
	Texture = <glowTexture>;
	MinFilter = Linear;
	MagFilter = Linear;
	AddressU = Clamp;
	AddressV = Clamp;
};

static const float2 texelSize = float2(1.0 / 800.0, 1.0 / 600.0);

struct VS_OUTPUT
{
	float4 Position : POSITION0;
	float2 TexCoord : TEXCOORD0;
};

VS_OUTPUT vs_main(float4 position : POSITION0, float2 texCoord : TEXCOORD0)
{
	VS_OUTPUT output;
	output.Position = mul(position, matViewProjection);
	output.TexCoord = texCoord;
	return output;
}

float4 ps_main(float2 texCoord : TEXCOORD0) : COLOR0
{
	float4 color = 0;
	for (int x = -1; x <= 1; x++)
		for (int y = -1; y <= 1; y++)
			color += tex2D(glowSampler, texCoord + float2(x, y) * texelSize) * (2 - abs(x)) * (2 - abs(y)) / 16.0;
	return color;
}

technique RenderScene1
{
	pass P0
	{
		VertexShader = compile vs_2_0 vs_main();
		PixelShader = compile ps_2_0 ps_main();
	}
}
