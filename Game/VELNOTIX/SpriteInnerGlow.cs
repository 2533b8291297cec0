using UnityEngine;

namespace VELNOTIX
{
    /// <summary>
    /// The inner twin of SpriteOutterGlow: each frame the SDF texture is rendered through the
    /// inner glow material into a texture that the sprite shows. There is no distortion pass.
    /// </summary>
    public class SpriteInnerGlow : MonoBehaviour
    {

        public Texture sdfTexture;
        [Range(0,1)]
        public float innerGlowAmount = 0.0f;
        public Color innerGlowColor = Color.white;
        protected Material material;
        private Renderer _renderer;
        private RenderTexture _innerGlowTex;
        private bool _isInit = false;

        void Awake()
        {
            Init();
            RefreshMaterialSetTexture();
        }

        public void Init()
        {
            // Runs once; RefreshMaterialSetTexture calls it again.
            if (_isInit)
                return;

            _isInit = true;
            material = new Material(Shader.Find("Sprites/InnerGlow"));
            material.SetFloat("_InnerGlow", innerGlowAmount);
            material.SetColor("_InnerGlowColor", innerGlowColor);
            // Needs a Renderer on the same object; it shows the glow texture.
            _renderer = GetComponent<Renderer>();
        }

        public void RefreshMaterialSetTexture()
        {
            Init();
            material.SetTexture("_SDFTex", sdfTexture);
            if (sdfTexture != null)
            {
                // The old target is destroyed before the new one replaces it.
                if (_innerGlowTex != null)
                    Destroy(_innerGlowTex);

                // Same size as the SDF, so the blit maps one to one.
                _innerGlowTex = new RenderTexture(sdfTexture.width, sdfTexture.height, 0, RenderTextureFormat.ARGB32);
                _renderer.material.mainTexture = _innerGlowTex;
            }
        }

        void OnWillRenderObject()
        {
            // Pushed every frame so Inspector changes apply without calling Init again.
            material.SetFloat("_InnerGlow", innerGlowAmount);
            material.SetColor("_InnerGlowColor", innerGlowColor);

            // Without an SDF texture there is no target to draw into.
            if (_innerGlowTex == null)
                return;

            RenderTexture.active = _innerGlowTex;
            GL.Clear(true, true, Color.clear);
            Graphics.Blit(sdfTexture, _innerGlowTex, material);
        }

        void OnDestroy()
        {
            // The material and render target made here go with the component.
            Destroy(material);
            Destroy(_innerGlowTex);
        }
    }
}
