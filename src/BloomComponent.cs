using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Defense
{
    /// <summary>
    /// Glow post-process. Draws after the game each frame: takes the bright parts of the scene,
    /// blurs them across and down, then mixes them back over the scene.
    /// </summary>
    public class BloomComponent : DrawableGameComponent
    {
        // which stage ends up on screen; anything before FinalResult is for debugging
        public enum IntermediateBuffer
        {
            PreBloom,
            BlurredHorizontally,
            BlurredBothWays,
            FinalResult,
        }

        public BloomSettings Settings = BloomSettings.PresetSettings[0];
        public IntermediateBuffer ShowBuffer = IntermediateBuffer.FinalResult;

        // must match the sample count of the GaussianBlur effect
        const int sampleCount = 15;

        SpriteBatch spriteBatch;
        Effect extractEffect;
        Effect blurEffect;
        Effect combineEffect;
        ResolveTexture2D resolveTarget;
        RenderTarget2D renderTarget1;
        RenderTarget2D renderTarget2;

        public BloomComponent(Game game)
            : base(game)
        {
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            extractEffect = Game.Content.Load<Effect>("BloomExtract");
            blurEffect = Game.Content.Load<Effect>("GaussianBlur");
            combineEffect = Game.Content.Load<Effect>("BloomCombine");

            int width = GraphicsDevice.PresentationParameters.BackBufferWidth;
            int height = GraphicsDevice.PresentationParameters.BackBufferHeight;
            SurfaceFormat format = GraphicsDevice.PresentationParameters.BackBufferFormat;

            // full-size copy of the scene, plus two half-size targets for the glow
            resolveTarget = new ResolveTexture2D(GraphicsDevice, width, height, 1, format);
            renderTarget1 = new RenderTarget2D(GraphicsDevice, width / 2, height / 2, 1, format);
            renderTarget2 = new RenderTarget2D(GraphicsDevice, width / 2, height / 2, 1, format);
        }

        public override void Draw(GameTime gameTime)
        {
            int width = GraphicsDevice.PresentationParameters.BackBufferWidth;
            int height = GraphicsDevice.PresentationParameters.BackBufferHeight;
            int halfWidth = width / 2;
            int halfHeight = height / 2;

            GraphicsDevice.ResolveBackBuffer(resolveTarget);

            // 1: keep only pixels brighter than the threshold
            extractEffect.Parameters["BloomThreshold"].SetValue(Settings.BloomThreshold);
            GraphicsDevice.SetRenderTarget(0, renderTarget1);
            DrawFullscreenQuad(resolveTarget, halfWidth, halfHeight, extractEffect,
                               IntermediateBuffer.PreBloom);

            // 2: blur across
            SetBlurEffectParameters(1.0f / halfWidth, 0);
            GraphicsDevice.SetRenderTarget(0, renderTarget2);
            DrawFullscreenQuad(renderTarget1.GetTexture(), halfWidth, halfHeight, blurEffect,
                               IntermediateBuffer.BlurredHorizontally);

            // 3: blur down
            SetBlurEffectParameters(0, 1.0f / halfHeight);
            GraphicsDevice.SetRenderTarget(0, renderTarget1);
            DrawFullscreenQuad(renderTarget2.GetTexture(), halfWidth, halfHeight, blurEffect,
                               IntermediateBuffer.BlurredBothWays);

            // 4: mix the glow (texture 0) with the original scene (texture 1) on the back buffer
            GraphicsDevice.SetRenderTarget(0, null);
            combineEffect.Parameters["BloomIntensity"].SetValue(Settings.BloomIntensity);
            combineEffect.Parameters["BaseIntensity"].SetValue(Settings.BaseIntensity);
            combineEffect.Parameters["BloomSaturation"].SetValue(Settings.BloomSaturation);
            combineEffect.Parameters["BaseSaturation"].SetValue(Settings.BaseSaturation);
            GraphicsDevice.Textures[1] = resolveTarget;
            DrawFullscreenQuad(renderTarget1.GetTexture(), width, height, combineEffect,
                               IntermediateBuffer.FinalResult);
        }

        // Stages past ShowBuffer copy their input unchanged, so the chosen stage reaches the screen.
        void DrawFullscreenQuad(Texture2D texture, int width, int height, Effect effect,
                                IntermediateBuffer currentBuffer)
        {
            if (ShowBuffer < currentBuffer)
                effect = null;

            DrawFullscreenQuad(texture, width, height, effect);
        }

        void DrawFullscreenQuad(Texture2D texture, int width, int height, Effect effect)
        {
            spriteBatch.Begin(SpriteBlendMode.None, SpriteSortMode.Immediate, SaveStateMode.None);

            if (effect == null)
            {
                spriteBatch.Draw(texture, new Rectangle(0, 0, width, height), Color.White);
                spriteBatch.End();
                return;
            }

            effect.Begin();
            effect.CurrentTechnique.Passes[0].Begin();
            spriteBatch.Draw(texture, new Rectangle(0, 0, width, height), Color.White);
            spriteBatch.End();
            effect.CurrentTechnique.Passes[0].End();
            effect.End();
        }

        // Fills the blur effect's tap weights and offsets for one direction (dx, dy in texels).
        void SetBlurEffectParameters(float dx, float dy)
        {
            float[] weights = new float[sampleCount];
            Vector2[] offsets = new Vector2[sampleCount];

            // centre tap
            weights[0] = ComputeGaussian(0);
            offsets[0] = new Vector2(0, 0);
            float total = weights[0];

            // pairs of taps either side; each sits between two texels so filtering reads both
            for (int i = 0; i < sampleCount / 2; i++)
            {
                float weight = ComputeGaussian(i + 1);
                weights[i * 2 + 1] = weight;
                weights[i * 2 + 2] = weight;
                total += weight * 2;

                float sampleOffset = i * 2 + 1.5f;
                offsets[i * 2 + 1] = new Vector2(dx, dy) * sampleOffset;
                offsets[i * 2 + 2] = new Vector2(dx, dy) * -sampleOffset;
            }

            // weights must add up to one or the image brightens or darkens
            for (int i = 0; i < weights.Length; i++)
                weights[i] /= total;

            blurEffect.Parameters["SampleWeights"].SetValue(weights);
            blurEffect.Parameters["SampleOffsets"].SetValue(offsets);
        }

        float ComputeGaussian(float n)
        {
            float theta = Settings.BlurAmount;
            return (float)((1.0 / Math.Sqrt(2 * Math.PI * theta)) *
                           Math.Exp(-(n * n) / (2 * theta * theta)));
        }
    }
}
