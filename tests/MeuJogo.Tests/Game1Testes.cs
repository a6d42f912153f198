using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace MeuJogo.Tests
{
    /// <summary>
    /// Game1 as the program runs it, with steps and frames that a test can call. xunit runs the
    /// tests of one class one after another, so there is never more than one game at a time.
    /// </summary>
    class Jogo : Game1
    {
        public int SairApos = -1;
        public Color[] Quadro = new Color[640 * 480];

        protected override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            if (--SairApos == 0)
                Exit();
        }

        public void Passo(params Keys[] teclas)
        {
            typeof(Keyboard).GetMethod("SetKeys", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new List<Keys>(teclas) });
            Update(new GameTime());
        }

        /// <summary>
        /// Reads each frame that Draw makes before it is presented.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            GraphicsDevice.GetBackBufferData(Quadro);
        }

        public T Campo<T>(string nome)
        {
            return (T)typeof(Game1).GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
        }

        public void Definir(string nome, object valor)
        {
            typeof(Game1).GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this, valor);
        }
    }

    public class Game1Testes
    {
        static void Perto(Vector3 esperado, Vector3 real)
        {
            Assert.True(Vector3.Distance(esperado, real) < 0.0001f, $"esperado {esperado}, veio {real}");
        }

        [Fact]
        public void IniciaDesenhaOModeloSobreCornflowerBlueESaiDescarregando()
        {
            // MonoGame deletes a disposed game's GL context in the next game's Run loop, after SDL
            // has quit, so this is the only test that gives a game a graphics device.
            using (Jogo jogo = new Jogo { SairApos = 3 })
            {
                // The eye starts at (0, 0, 3) looking along +X: the cube is put 5 units ahead.
                jogo.Definir("Posicao", new Vector3(5, 0, 3));
                jogo.Run();

                Assert.Equal("Meu jogo", jogo.Window.Title);
                Assert.Equal(640, jogo.Window.ClientBounds.Width);
                Assert.Equal(480, jogo.Window.ClientBounds.Height);
                Assert.Equal(Color.CornflowerBlue, jogo.Quadro[0]);
                Color centro = jogo.Quadro[240 * 640 + 320];
                // Default lighting tints the grey cube warm, unlike CornflowerBlue or unlit grey.
                Assert.True(centro.R > centro.B, $"centro sem a luz padrão: {centro}");
                Model modelo = jogo.Campo<Model>("meuModelo");
                Assert.True(modelo.Meshes[0].MeshParts[0].VertexBuffer.IsDisposed);
            }
        }

        [Fact]
        public void SetasGiramACameraComPitchLimitadoEYawEntre0E359()
        {
            using (Jogo jogo = new Jogo())
            {
                for (int i = 0; i < 90; i++)
                    jogo.Passo(Keys.Up);
                Assert.Equal(88, jogo.Campo<Vector2>("Angle").Y);
                for (int i = 0; i < 180; i++)
                    jogo.Passo(Keys.Down);
                Assert.Equal(-88, jogo.Campo<Vector2>("Angle").Y);

                // Yaw steps by one and stays within 0..359.
                float[] yaw = { 359, 358, 359, 0, 1, 0 };
                Keys[] setas = { Keys.Left, Keys.Left, Keys.Right, Keys.Right, Keys.Right, Keys.Left };
                for (int i = 0; i < setas.Length; i++)
                {
                    jogo.Passo(setas[i]);
                    Assert.Equal(yaw[i], jogo.Campo<Vector2>("Angle").X);
                }
            }
        }

        [Fact]
        public void WSADMovemOOlho()
        {
            using (Jogo jogo = new Jogo())
            {
                var casos = new (Keys tecla, Vector3 olho)[]
                {
                    (Keys.W, new Vector3(0, 0, 0.7f)),
                    (Keys.S, new Vector3(0, 0, 4)),
                    (Keys.D, new Vector3(0, 0, 4.3f)),
                    (Keys.A, new Vector3(0, 0, 1.7f)),
                };
                foreach (var caso in casos)
                {
                    jogo.Definir("Eye", new Vector3(0, 0, 3));
                    jogo.Definir("At", new Vector3(0, 0, 2));
                    jogo.Passo(caso.tecla);
                    Perto(caso.olho, jogo.Campo<Vector3>("Eye"));
                }
            }
        }

        [Fact]
        public void OModeloDerivaACadaUpdate()
        {
            using (Jogo jogo = new Jogo())
            {
                jogo.Passo();
                jogo.Passo();
                Perto(new Vector3(0.06f, 0.06f, 0.06f), jogo.Campo<Vector3>("Posicao"));
            }
        }
    }
}
