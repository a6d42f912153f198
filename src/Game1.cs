using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace MeuJogo
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        ContentManager content;
        Model meuModelo;
        Vector3 Eye = new Vector3(0, 0, 3);
        Vector3 At = new Vector3(0, 0, 2);
        Vector2 Angle = new Vector2(0, 0);
        Vector3 Posicao = new Vector3(0, 0, 0);

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            content = new ContentManager(Services);
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
   
        protected override void Initialize()
        {
            graphics.PreferredBackBufferHeight = 480;
            graphics.PreferredBackBufferWidth = 640;
            graphics.IsFullScreen = false;
            graphics.ApplyChanges();
            Window.Title = "Meu jogo";

            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            meuModelo = content.Load<Model>("meumodelo");
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// game-specific content.
        /// </summary>
        protected override void UnloadContent()
        {
            content.Unload();
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            KeyboardState receberTeclado = Keyboard.GetState();

            if (receberTeclado.IsKeyDown(Keys.Up))
            {
                // Pitch is capped at ±88 degrees so the look direction never becomes parallel to
                // Vector3.Up, which would break CreateLookAt.
                if(Angle.Y + 1 <= 88)
                    Angle.Y += 1f;

            }

            if (receberTeclado.IsKeyDown(Keys.Down))
            {
                if (Angle.Y - 1 >= -88)
                    Angle.Y -= 1f;

            }

            if (receberTeclado.IsKeyDown(Keys.Right))
            {
                Angle.X += 1f;
                // Yaw stays within 0..359: the step past 359 wraps to 0.
                if (Angle.X == 360)
                    Angle.X = 0;
            }

            if (receberTeclado.IsKeyDown(Keys.Left))
            {
                Angle.X -= 1f;
                // The step below 0 wraps to 359.
                if (Angle.X == -1)
                    Angle.X = 359;
            }

            if (receberTeclado.IsKeyDown(Keys.W))
            {
                // W mirrors Eye through At and scales the offset by 1.3, so Eye ends up on the far
                // side of At.
                Eye.X = At.X + (At.X - Eye.X) * 1.3f;
                Eye.Z = At.Z + (At.Z - Eye.Z) * 1.3f;
                Eye.Y = At.Y + (At.Y - Eye.Y) * 1.3f;
            }

            if (receberTeclado.IsKeyDown(Keys.S))
            {
                // S keeps Eye on the same side of At but doubles its distance, e.g. an offset of 1
                // becomes 2.
                Eye.X = At.X - (At.X - Eye.X) * 2;
                Eye.Z = At.Z - (At.Z - Eye.Z) * 2;
                Eye.Y = At.Y - (At.Y - Eye.Y) * 2;
            }
            if (receberTeclado.IsKeyDown(Keys.D))
            {
                // Strafing moves along yaw plus or minus 90 degrees in the XZ plane, 1.3 units per
                // frame, and leaves Y unchanged.
                Eye.X += (float)Math.Cos((Angle.X + 90) * Math.PI / 180) * 1.3f;
                Eye.Z += (float)Math.Sin((Angle.X + 90) * Math.PI / 180) * 1.3f;
            }

            if (receberTeclado.IsKeyDown(Keys.A))
            {
                Eye.X += (float)Math.Cos((Angle.X - 90) * Math.PI / 180) * 1.3f;
                Eye.Z += (float)Math.Sin((Angle.X - 90) * Math.PI / 180) * 1.3f;
            }

            // At is rebuilt every frame one unit from Eye along yaw and pitch, so it follows the
            // Eye that W, S, A and D moved.
            At.X = Eye.X + (float)(Math.Cos((Angle.X) * Math.PI / 180) * Math.Cos((Angle.Y) * Math.PI / 180));
            At.Z = Eye.Z + (float)(Math.Sin((Angle.X) * Math.PI / 180) * Math.Cos((Angle.Y) * Math.PI / 180));
            At.Y = Eye.Y + (float)(Math.Sin((Angle.Y) * Math.PI / 180));

            // The model drifts 0.03 units per update on every axis, with no bound and no reset.
            Posicao.X += 0.03f;
            Posicao.Y += 0.03f;
            Posicao.Z += 0.03f;
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.CornflowerBlue);

            // Bone transforms must be made absolute so that each mesh is placed relative to the
            // model root before the world offset is applied.
            Matrix[] transforms = new Matrix[meuModelo.Bones.Count];
            meuModelo.CopyAbsoluteBoneTransformsTo(transforms);

            foreach (ModelMesh mesh in meuModelo.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.View = Matrix.CreateLookAt(Eye, At, Vector3.Up);
                    // The 90 degree Y rotation is applied after the bone transform and before the
                    // drift translation, so the model spins in place and then moves.
                    effect.World = transforms[mesh.ParentBone.Index] * Matrix.CreateRotationY(MathHelper.ToRadians(90)) * Matrix.CreateTranslation(Posicao);
                    // A near plane of 1 clips geometry closer than one unit to Eye.
                    effect.Projection = Matrix.CreatePerspectiveFieldOfView(
                        MathHelper.ToRadians(45),
                        (float)graphics.GraphicsDevice.Viewport.Width / graphics.GraphicsDevice.Viewport.Height,
                        1, 10000);
                }

                mesh.Draw();
            }
            base.Draw(gameTime);
        }
    }
}
