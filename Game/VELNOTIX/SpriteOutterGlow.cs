/*
 * Draws an outer glow from sdfTexture and then runs a distortion pass over it, showing the result
 * as the renderer's main texture. Init builds the two materials once and caches the renderer.
 * RefreshMaterialSetTexture sizes two render textures to match sdfTexture and has to run again
 * after sdfTexture changes. Each time the object is about to render, the glow and distortion
 * parameters are pushed to the materials and two blits run in order: sdfTexture into the glow
 * target, then the glow target into the distortion target. OnDestroy frees the materials and the
 * targets.
 */
using UnityEngine;

namespace VELNOTIX
{
    public class SpriteOutterGlow : MonoBehaviour
    {

        public Texture sdfTexture;
        public Texture distortionTexture;
        [Range(0,1)]
        public float outterGlowAmount = 0.0f;
        public Color outterGlowColor = Color.white;
        public float distortionSpeed;
        public float distortionAmount;
        public float heightAttenuationX;
        public float heightAttenuationY;
        private Material _outterGlowMaterial;
        private Material _distortionMaterial;
        private Renderer _renderer;
        private RenderTexture _distortionTex;
        private RenderTexture _outterGlowTex;
        /// <summary>
        /// Guards Init so that Awake and every RefreshMaterialSetTexture call build the materials
        /// only once.
        /// </summary>
        private bool _isInit = false;

        void Awake()
        {
            Init();
            RefreshMaterialSetTexture();
        }

        public void Init()
        {
            if (_isInit)
                return;

            _isInit = true;
            // Lets setup our materials first
            Shader outterGlowShader = Shader.Find("Sprites/OutterGlow");
            //Material的继承Object的
            _outterGlowMaterial = new Material(outterGlowShader);
            _outterGlowMaterial.SetFloat("_OutterGlow", outterGlowAmount);
            _outterGlowMaterial.SetColor("_OutterGlowColor", outterGlowColor);

            Shader distortShader = Shader.Find("Hidden/Distort");
            _distortionMaterial = new Material(distortShader);
            _distortionMaterial.SetTexture("_iChannel1", distortionTexture);

            Debug.Log("outterGlowShader: " + outterGlowShader + " distortShader:" + distortShader);
            // The renderer is cached here because RefreshMaterialSetTexture sets its material's
            // main texture.
            _renderer = GetComponent<Renderer>();
           
        }

        public void RefreshMaterialSetTexture()
        {
            Init();
            _outterGlowMaterial.SetTexture("_SDFTex", sdfTexture);
            // With no sdfTexture no render textures are made, and OnWillRenderObject draws nothing.
            if (sdfTexture != null)
            {
                // Old targets are destroyed before new ones replace them so they are freed on
                // each refresh.
                if (_outterGlowTex != null)
                    Destroy(_outterGlowTex);

                if (_distortionTex != null)
                    Destroy(_distortionTex);
                // Both targets match sdfTexture's size: a 256×128 texture gives two 256×128 ARGB32
                // targets with no depth buffer.
                _outterGlowTex = new RenderTexture(sdfTexture.width, sdfTexture.height, 0, RenderTextureFormat.ARGB32);
                _distortionTex = new RenderTexture(sdfTexture.width, sdfTexture.height, 0, RenderTextureFormat.ARGB32);
                _renderer.material.mainTexture = _distortionTex;
            }
              
                
        }

        void OnWillRenderObject()
        {
            _distortionMaterial.SetFloat("_SpeedLayer0", distortionSpeed);
            _distortionMaterial.SetFloat("_DistLayer0", distortionAmount);
            _distortionMaterial.SetFloat("_HeightAttenX", heightAttenuationX);
            _distortionMaterial.SetFloat("_HeightAttenY", heightAttenuationY);

            _outterGlowMaterial.SetFloat("_OutterGlow", outterGlowAmount);
            _outterGlowMaterial.SetColor("_OutterGlowColor", outterGlowColor);


            // The parameters above are set even when no targets exist, so the materials are
            // already current when a later refresh creates the targets.
            if (_outterGlowTex == null)
                return;

            // Each target is cleared to transparent before its blit. The glow output is the input
            // of the distortion pass, so the glow pass has to run first.
            ResetRt(_outterGlowTex);
            Graphics.Blit(sdfTexture, _outterGlowTex, _outterGlowMaterial);

            ResetRt(_distortionTex);
            Graphics.Blit(_outterGlowTex, _distortionTex, _distortionMaterial);

           
        }

        void OnDestroy()
        {
            // The materials and render targets made here go with the component.
            Destroy(_outterGlowMaterial);
            Destroy(_distortionMaterial);
            Destroy(_outterGlowTex);
            Destroy(_distortionTex);
        }

        private void ResetRt(RenderTexture rtToClear)
        {
            // The cleared target is left as the active render texture.
            RenderTexture.active = rtToClear;
            GL.Clear(true, true, Color.clear);
        }
    }
}
