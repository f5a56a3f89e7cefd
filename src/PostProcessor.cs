using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Defense
{
    /// <summary>
    /// Runs full-screen techniques of one effect over the back buffer, one after another.
    /// </summary>
    public class PostProcessor
    {
        GraphicsDevice device;
        Effect effect;
        SpriteBatch spriteBatch;
        ResolveTexture2D resolveTexture;
        int width, height;

        public PostProcessor(GraphicsDevice device, Effect effect)
        {
            this.device = device;
            this.effect = effect;
            spriteBatch = new SpriteBatch(device);

            width = device.PresentationParameters.BackBufferWidth;
            height = device.PresentationParameters.BackBufferHeight;
            resolveTexture = new ResolveTexture2D(device, width, height, 1,
                                                  device.PresentationParameters.BackBufferFormat);
        }

        public EffectParameterCollection Parameters
        {
            get { return effect.Parameters; }
        }

        // each technique reads what the previous one left in the back buffer
        public void PostProcess(List<string> techniques)
        {
            foreach (string name in techniques)
            {
                device.ResolveBackBuffer(resolveTexture);
                effect.CurrentTechnique = effect.Techniques[name];

                spriteBatch.Begin(SpriteBlendMode.None, SpriteSortMode.Immediate, SaveStateMode.SaveState);
                effect.Begin();
                foreach (EffectPass pass in effect.CurrentTechnique.Passes)
                {
                    pass.Begin();
                    spriteBatch.Draw(resolveTexture, new Rectangle(0, 0, width, height), Color.White);
                    pass.End();
                }
                effect.End();
                spriteBatch.End();
            }
        }
    }
}
