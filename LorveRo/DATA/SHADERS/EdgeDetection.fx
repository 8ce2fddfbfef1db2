// Outlines the edges of glowTexture: a Sobel filter on the luminance, added to the image.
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

float luminance(float2 texCoord, float x, float y)
{
	return dot(tex2D(glowSampler, texCoord + float2(x, y) * texelSize).rgb, float3(0.299, 0.587, 0.114));
}

float4 ps_main(float2 texCoord : TEXCOORD0) : COLOR0
{
	float gx = luminance(texCoord, 1, -1) + 2 * luminance(texCoord, 1, 0) + luminance(texCoord, 1, 1)
	         - luminance(texCoord, -1, -1) - 2 * luminance(texCoord, -1, 0) - luminance(texCoord, -1, 1);
	float gy = luminance(texCoord, -1, 1) + 2 * luminance(texCoord, 0, 1) + luminance(texCoord, 1, 1)
	         - luminance(texCoord, -1, -1) - 2 * luminance(texCoord, 0, -1) - luminance(texCoord, 1, -1);
	return tex2D(glowSampler, texCoord) + saturate(sqrt(gx * gx + gy * gy));
}

technique RenderScene1
{
	pass P0
	{
		VertexShader = compile vs_2_0 vs_main();
		PixelShader = compile ps_2_0 ps_main();
	}
}
