Shader "Hidden/DitherShader"
{
    Properties
    {
        _MainTex ("Texture", 2D) = "white" {}
        _DitherStrength ("Dither Strength", Range(0, 1)) = 0.1
    }
    SubShader
    {
        Cull Off ZWrite Off ZTest Always

        Pass
        {
            CGPROGRAM
            #pragma vertex vert_img
            #pragma fragment frag
            #include "UnityCG.cginc"

            sampler2D _MainTex;
            float _DitherStrength;

            //each colour is quantised in steps of _DitherStrength around a 4x4 Bayer threshold
            fixed4 frag (v2f_img i) : SV_Target
            {
                const float bayer[16] = { 0, 8, 2, 10, 12, 4, 14, 6, 3, 11, 1, 9, 15, 7, 13, 5 };
                uint2 p = uint2(i.pos.xy) % 4;
                float threshold = (bayer[p.y * 4 + p.x] + 0.5) / 16;
                fixed4 col = tex2D(_MainTex, i.uv);
                col.rgb = floor(col.rgb / _DitherStrength + threshold) * _DitherStrength;
                return col;
            }
            ENDCG
        }
    }
}
