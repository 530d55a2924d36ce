/*
 * Builds a small physics scene and runs it through the XNA game loop. LoadContent creates the
 * sprite batch and the scene first, because AddBody and every sprite need both, then adds three
 * moving bodies, a static wall, an animated strip and a line of text. Each Update turns held arrow
 * keys into a force on the blue box and steps the scene, whose physics callback counts contacts
 * into m_collisions, then writes that count into the text. Draw clears the screen, draws the scene
 * and draws the text last so it sits on top.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PRITARIO;

namespace PRITARIOExample
{
    /// <summary>
    /// A short example of the engine: boxes and a ball with rigid bodies that collide with each other and
    /// with a static wall, an animated sprite, and the number of collisions on screen.
    /// The arrow keys push the blue box.
    /// </summary>
    public class ExampleGame : Game
    {
        GraphicsDeviceManager m_graphics;
        SpriteBatch m_spriteBatch;
        PRITARIOSceneManager m_scene;
        PRITARIOScreenText m_text;
        PRITARIOInput m_input;
        PRITARIORigidBodyAnimator m_player;
        int m_collisions;

        public ExampleGame()
        {
            m_graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Sizes bounds of the given type from the sprite, attaches a rigid body and registers the
        /// sprite with the scene. The body is returned so the caller can set its velocity or push
        /// it. m_scene and m_spriteBatch must already exist.
        /// </summary>
        PRITARIORigidBodyAnimator AddBody(string textureName, Vector2 position, PRITARIOBounds.BoundType boundType, bool isStatic)
        {
            PRITARIOStaticSprite sprite = new PRITARIOStaticSprite(m_spriteBatch, Content, textureName, position);
            sprite.GenerateBounds(boundType);
            PRITARIORigidBodyAnimator body = new PRITARIORigidBodyAnimator();
            sprite.AddAnimator(body);
            body.IsStatic = isStatic;
            m_scene.Add(sprite);
            return body;
        }

        protected override void LoadContent()
        {
            m_spriteBatch = new SpriteBatch(GraphicsDevice);
            m_scene = new PRITARIOSceneManager(Content, m_spriteBatch);
            m_scene.PhysicsManager.CollisionCallback = delegate(PRITARIOContactData data) { m_collisions++; };

            m_player = AddBody("BlueBox", new Vector2(100, 200), PRITARIOBounds.BoundType.eAABB, false);
            // The red box starts right of the blue box and moves left toward it, and the ball
            // moves right toward the static wall.
            AddBody("RedBox", new Vector2(220, 190), PRITARIOBounds.BoundType.eOBB, false).LinearVelocity = new Vector2(-150, 0);
            AddBody("RedBall", new Vector2(600, 100), PRITARIOBounds.BoundType.eCIRCLE, false).LinearVelocity = new Vector2(150, 0);
            AddBody("Wall", new Vector2(700, 40), PRITARIOBounds.BoundType.eAABB, true);

            m_scene.Add(new PRITARIOAnimatedSprite(m_spriteBatch, Content, new Vector2(20, 20), new PRITARIOAnimation(4, 32, 32, "Strip", true)));
            m_text = new PRITARIOScreenText(m_spriteBatch, Content, "Font", new Vector2(20, 440));
            m_input = new PRITARIOInput();
        }

        protected override void Update(GameTime gameTime)
        {
            // Each arrow adds 100 on its axis, so opposite keys cancel, and right with up gives
            // (100, -100).
            Vector2 push = Vector2.Zero;
            if (m_input.IsKeyDown(PRITARIOInput.ePRITARIOPlayer.ONE, PRITARIOInput.ePRITARIOKeys.LEFT))
                push.X -= 100;
            if (m_input.IsKeyDown(PRITARIOInput.ePRITARIOPlayer.ONE, PRITARIOInput.ePRITARIOKeys.RIGHT))
                push.X += 100;
            if (m_input.IsKeyDown(PRITARIOInput.ePRITARIOPlayer.ONE, PRITARIOInput.ePRITARIOKeys.UP))
                push.Y -= 100;
            if (m_input.IsKeyDown(PRITARIOInput.ePRITARIOPlayer.ONE, PRITARIOInput.ePRITARIOKeys.DOWN))
                push.Y += 100;
            m_player.AddForce(push);

            m_scene.Update(gameTime);
            m_text.Text = m_collisions + " collisions";
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);
            m_scene.Draw();
            m_text.Draw();
        }

        static void Main()
        {
            new ExampleGame().Run();
        }
    }
}
