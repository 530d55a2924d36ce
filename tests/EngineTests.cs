/*
 * Checks the engine's bounds, physics, scene, sprites, text and input against the stubbed XNA
 * types. One Game and one SpriteBatch are made once and shared by every test. Drawing tests read
 * pixels from the graphics device's private back buffer, and input tests drive the game's window
 * through its protected key handlers, both by reflection. The helpers build 24x24 sprites with
 * rigid bodies and 20-unit bounds centred on a point, so the expected depths and positions follow
 * from those sizes. Because the keyboard state is static and shared, the key tests release every
 * key they press.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PRITARIO;
using Xunit;

namespace Tests
{
    public class EngineTests
    {
        static readonly Game s_game = MakeGame();
        static readonly SpriteBatch s_spriteBatch = new SpriteBatch(s_game.GraphicsDevice);

        static Game MakeGame()
        {
            Game game = new Game();
            new GraphicsDeviceManager(game);
            game.Content.RootDirectory = "Content";
            return game;
        }

        /// <summary>
        /// Only the elapsed time matters here; a zero-length frame lets a test check contact
        /// handling while velocity moves nothing.
        /// </summary>
        static GameTime Elapsed(int milliseconds)
        {
            return new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(milliseconds));
        }

        // A 24x24 sprite whose top-left is at position, with bounds of the given type and a rigid body.
        static PRITARIOStaticSprite Body(Vector2 position, Vector2 velocity, PRITARIOBounds.BoundType boundType = PRITARIOBounds.BoundType.eAABB)
        {
            PRITARIOStaticSprite sprite = new PRITARIOStaticSprite(s_spriteBatch, s_game.Content, "BlueSquare", position);
            sprite.GenerateBounds(boundType);
            PRITARIORigidBodyAnimator body = new PRITARIORigidBodyAnimator();
            sprite.AddAnimator(body);
            body.LinearVelocity = velocity;
            sprite.Position = position;
            return sprite;
        }

        static PRITARIORigidBodyAnimator RigidBody(PRITARIOObject obj)
        {
            // The cast is unchecked, and GetAnimator throws when the object holds no animator for
            // the flag.
            return (PRITARIORigidBodyAnimator)obj.GetAnimator(PRITARIOAnimator.AnimatorFlags.ePHYSICS);
        }

        static System.Drawing.Bitmap Screen()
        {
            // Reads the stub device's private back buffer by reflection, so renaming that field
            // breaks every pixel check.
            return (System.Drawing.Bitmap)typeof(GraphicsDevice).GetField("m_backBuffer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(s_game.GraphicsDevice);
        }

        /// <summary>
        /// Each shape is 20 units across and centred on center: radius 10, an unrotated 20x20 OBB,
        /// or a box from center-10 to center+10. Two of them touch when their centres are less than
        /// 20 apart.
        /// </summary>
        static PRITARIOBounds Bound(PRITARIOBounds.BoundType type, Vector2 center)
        {
            switch (type)
            {
                case PRITARIOBounds.BoundType.eCIRCLE:
                    return new PRITARIOBoundingCircle(10, center);
                case PRITARIOBounds.BoundType.eOBB:
                    return new PRITARIOBoundingOBB(center, 20, 20, 0);
                default:
                    return new PRITARIOBoundingAABB(center - new Vector2(10, 10), center + new Vector2(10, 10));
            }
        }

        [Fact]
        public void BoundsAnswerPointsVerticesAndSize()
        {
            // The corners are given larger-first, yet the expected centre (20,30) and width 20
            // show that the box orders them itself.
            PRITARIOBoundingAABB box = new PRITARIOBoundingAABB(new Vector2(30, 40), new Vector2(10, 20));
            Assert.Equal(new Vector2(20, 30), box.Center);
            Assert.Equal(20, box.Width);
            Assert.True(box.IsPointInside(new Vector2(29, 39)));
            Assert.False(box.IsPointInside(new Vector2(31, 30)));
            // After the centre moves to (100,100), the vertices run from the top-left corner
            // clockwise on screen.
            box.Update(new Vector2(100, 100), 0);
            Assert.Equal(new List<Vector2> { new Vector2(90, 90), new Vector2(110, 90), new Vector2(110, 110), new Vector2(90, 110) }, box.GetVerticies());

            PRITARIOBoundingCircle circle = new PRITARIOBoundingCircle(5, Vector2.Zero);
            // Setting Width sets the diameter, so 30 gives radius 15. After the move to (50,0),
            // x=64 is 14 from the centre and inside, while x=66 is 16 away and outside.
            circle.Width = 30;
            Assert.Equal(15, circle.Radius);
            circle.Update(new Vector2(50, 0), 1);
            Assert.True(circle.IsPointInside(new Vector2(64, 0)));
            Assert.False(circle.IsPointInside(new Vector2(66, 0)));
            Assert.Equal(new List<Vector2> { new Vector2(50, 0) }, circle.GetVerticies());
        }

        [Fact]
        public void ARotatedObbTurnsItsCornersAndItsInside()
        {
            // The expected first corner (110,80) is the top-left offset (-20,-10) turned a quarter
            // turn to (10,-20). The long side now runs vertically, so y=118 is inside, while x=118
            // lies beyond the half-width of 10 and is outside.
            PRITARIOBoundingOBB obb = new PRITARIOBoundingOBB(new Vector2(100, 100), 40, 20, (float)Math.PI / 2);
            List<Vector2> corners = obb.GetVerticies();
            Assert.Equal(110, corners[0].X, 3);
            Assert.Equal(80, corners[0].Y, 3);
            Assert.True(obb.IsPointInside(new Vector2(100, 118)));
            Assert.False(obb.IsPointInside(new Vector2(118, 100)));

            // Moved to the origin and turned 45 degrees, the box no longer covers (15,-9). The
            // AABB whose nearest corner is that point misses it, while an unrotated box 30 to the
            // right overlaps it.
            obb.Update(new Vector2(0, 0), (float)Math.PI / 4);
            Assert.False(obb.IsPointInside(new Vector2(15, -9)));
            Assert.True(obb.Intersects(new PRITARIOBoundingOBB(new Vector2(30, 0), 40, 20, 0)).collision);
            Assert.False(obb.Intersects(new PRITARIOBoundingAABB(new Vector2(15, -9), new Vector2(30, -30))).collision);
        }

        [Fact]
        public void EveryPairOfBoundTypesMeetsOnlyWhenOverlappingWithTheNormalAndDepthParting()
        {
            // Every ordered pair of bound types, a type with itself included, goes through both
            // TestIntersection and the bound's own Intersects.
            PRITARIOCollision collision = new PRITARIOCollision();
            foreach (PRITARIOBounds.BoundType typeA in Enum.GetValues(typeof(PRITARIOBounds.BoundType)))
            {
                foreach (PRITARIOBounds.BoundType typeB in Enum.GetValues(typeof(PRITARIOBounds.BoundType)))
                {
                    PRITARIOBounds a = Bound(typeA, new Vector2(50, 50));
                    // Centres 25 apart exceed the 20 needed to touch. At 15 apart the shapes
                    // overlap by 5, the normal points from A toward B along +x, and the contact
                    // lies inside the overlap, between x 55 and 60.
                    Assert.False(collision.TestIntersection(a, Bound(typeB, new Vector2(75, 50))).collision);

                    PRITARIOContactData contact = a.Intersects(Bound(typeB, new Vector2(65, 50)));
                    Assert.True(contact.collision, typeA + " with " + typeB);
                    Assert.Equal(5, contact.depth, 3);
                    Assert.Equal(1, contact.normal.X, 3);
                    // Moving A by -depth along the normal takes it away from B.
                    Assert.True(contact.normal.X * contact.depth > 0, typeA + " with " + typeB);
                    Assert.InRange(contact.worldContact.X, 55, 60);
                }
            }
        }

        [Fact]
        public void BoundsDeepInsideOrAcrossEachOtherMeetWithTheNormalAndDepthParting()
        {
            // A circle whose centre is inside a box leaves through the nearest face.
            PRITARIOContactData contact = Bound(PRITARIOBounds.BoundType.eAABB, new Vector2(50, 50)).Intersects(Bound(PRITARIOBounds.BoundType.eCIRCLE, new Vector2(55, 52)));
            Assert.True(contact.collision);
            // The box spans x 40 to 60, so the circle centre at x=55 is 5 from the right face. The
            // depth of 15 is that 5 plus the radius of 10, and the contact (60,52) is the centre
            // moved onto that face.
            Assert.Equal(15, contact.depth, 3);
            Assert.Equal(1, contact.normal.X, 3);
            Assert.Equal(0, contact.normal.Y, 3);
            Assert.Equal(new Vector2(60, 52), contact.worldContact);

            // Two circles on one centre part along a finite normal.
            contact = Bound(PRITARIOBounds.BoundType.eCIRCLE, new Vector2(50, 50)).Intersects(Bound(PRITARIOBounds.BoundType.eCIRCLE, new Vector2(50, 50)));
            // Equal radii of 10 give depth 20. The centres give no direction, yet the normal must
            // still have unit length, and x=60 is one radius from the shared centre.
            Assert.Equal(20, contact.depth, 3);
            Assert.Equal(1, contact.normal.Length(), 3);
            Assert.Equal(60, contact.worldContact.X, 3);

            // Two boxes that cross with no corner inside the other meet where their edges cross.
            contact = new PRITARIOBoundingAABB(new Vector2(0, 40), new Vector2(100, 70)).Intersects(new PRITARIOBoundingOBB(new Vector2(60, 50), 20, 100, 0));
            Assert.True(contact.collision);
            // The box spans x 0..100 and y 40..70, and the OBB spans x 50..70 and y 0..100, so no
            // corner of either lies in the other. (60,55) is the middle of the four edge crossings
            // (50,40), (70,40), (50,70) and (70,70).
            Assert.Equal(new Vector2(60, 55), contact.worldContact);
        }

        [Fact]
        public void ThePhysicsManagerIntegratesResolvesTheContactAndCallsBack()
        {
            PRITARIOStaticSprite left = Body(new Vector2(0, 0), new Vector2(10, 0));
            PRITARIOStaticSprite right = Body(new Vector2(20, 0), new Vector2(-10, 0));
            List<PRITARIOObject> objects = new List<PRITARIOObject> { left, right };
            PRITARIOPhysicsManager physics = new PRITARIOPhysicsManager();
            List<PRITARIOContactData> contacts = new List<PRITARIOContactData>();
            physics.CollisionCallback = contacts.Add;

            // The 24-wide bodies at x=0 and x=20 overlap by 4, and a zero-length frame moves
            // nothing first. So the single contact has depth 4, each body is pushed 2 away from
            // the other, and each speed of 10 turns round to 9.9.
            physics.Update(Elapsed(0), ref objects);

            PRITARIOContactData contact = Assert.Single(contacts);
            Assert.Equal(4, contact.depth, 3);
            Assert.Equal(-9.9f, RigidBody(left).LinearVelocity.X, 3);
            Assert.Equal(9.9f, RigidBody(right).LinearVelocity.X, 3);
            Assert.Equal(new Vector2(-2, 0), left.Position);
            Assert.Equal(new Vector2(22, 0), right.Position);

            contacts.Clear();
            physics.Update(Elapsed(100), ref objects);
            Assert.Empty(contacts);
            // The bodies now only touch, so no callback comes, and the left body moves -9.9 × 0.99
            // × 0.1 = -0.9801 from -2.
            Assert.Equal(-2 - 0.9801f, left.Position.X, 3);

            // Bodies that still overlap while moving apart are pushed apart but keep their velocities.
            left = Body(new Vector2(0, 0), new Vector2(-10, 0));
            right = Body(new Vector2(20, 0), new Vector2(10, 0));
            objects = new List<PRITARIOObject> { left, right };
            // The list was emptied and the frame before added nothing, so Single sees only this
            // contact. Bodies already moving apart keep the sign of their velocity, which is only
            // scaled from -10 to -9.9.
            physics.Update(Elapsed(0), ref objects);
            Assert.Single(contacts);
            Assert.Equal(-9.9f, RigidBody(left).LinearVelocity.X, 3);
            Assert.Equal(new Vector2(-2, 0), left.Position);
        }

        [Fact]
        public void AStaticBodyStaysAndANonCollidableBodyPasses()
        {
            PRITARIOStaticSprite ball = Body(new Vector2(0, 0), new Vector2(10, 0), PRITARIOBounds.BoundType.eCIRCLE);
            PRITARIOStaticSprite wall = Body(new Vector2(20, 0), Vector2.Zero);
            RigidBody(wall).IsStatic = true;
            List<PRITARIOObject> objects = new List<PRITARIOObject> { ball, wall };
            PRITARIOPhysicsManager physics = new PRITARIOPhysicsManager();

            // The ball overlaps the static wall by 4, so it takes the whole push, to x=-4, and the
            // whole bounce, while the wall's velocity and position stay as they were.
            physics.Update(Elapsed(0), ref objects);
            Assert.Equal(-9.9f, RigidBody(ball).LinearVelocity.X, 3);
            Assert.Equal(-4, ball.Position.X, 3);
            Assert.Equal(Vector2.Zero, RigidBody(wall).LinearVelocity);
            Assert.Equal(new Vector2(20, 0), wall.Position);

            PRITARIOStaticSprite ghost = Body(new Vector2(0, 0), new Vector2(10, 0));
            RigidBody(ghost).IsCollidable = false;
            objects = new List<PRITARIOObject> { ghost, wall };
            // A body that is not collidable is neither pushed out of the wall nor bounced: its
            // velocity is only scaled, and the zero-length frame leaves it at the origin.
            physics.Update(Elapsed(0), ref objects);
            Assert.Equal(9.9f, RigidBody(ghost).LinearVelocity.X, 3);
            Assert.Equal(Vector2.Zero, ghost.Position);
        }

        [Fact]
        public void ForcesAreDampedAndLimitedAndAnOffCentreForceTurnsTheBody()
        {
            PRITARIOStaticSprite sprite = Body(Vector2.Zero, Vector2.Zero);
            PRITARIORigidBodyAnimator body = RigidBody(sprite);
            // A force of 100 over 0.1 s gives 10, expected as 9.9 after the 0.99 scaling. The
            // position 0.99 + 0.5 is 9.9 × 0.1 plus ½ × 100 × 0.1². The second update gives 9.9 ×
            // 0.99 = 9.801 with no new 10 added, so the force lasts for one update only.
            body.AddForce(new Vector2(100, 0));
            body.Update(Elapsed(100));
            Assert.Equal(9.9f, body.LinearVelocity.X, 3);
            Assert.Equal(0.99f + 0.5f, sprite.Position.X, 3);
            body.Update(Elapsed(100));
            Assert.Equal(9.801f, body.LinearVelocity.X, 3);

            // A frame of a second and a half moves a body for all of it.
            PRITARIOStaticSprite slow = Body(Vector2.Zero, new Vector2(10, 0));
            // Nothing caps the step length: 1.5 s at a speed of 10 gives 10 × 0.99 × 1.5 = 14.85,
            // so the 0.99 applies once per update, whatever the frame length.
            RigidBody(slow).Update(Elapsed(1500));
            Assert.Equal(14.85f, slow.Position.X, 3);

            // LinearDamping is held at no more than 1, so setting 2 reads back 1. In this test the
            // last SetMaxValues argument caps linear speed, and a push of 1000 ends at length 5.
            body.LinearDamping = 2;
            Assert.Equal(1, body.LinearDamping);
            body.SetMaxValues(float.MaxValue, float.MaxValue, float.MaxValue, 5);
            body.AddForce(new Vector2(0, 1000));
            body.Update(Elapsed(100));
            Assert.Equal(5, body.LinearVelocity.Length(), 3);

            // A push of (0,100) applied 10 to the right of the position gives positive spin and a
            // positive orientation.
            body.AddForceAtPoint(sprite.Position + new Vector2(10, 0), new Vector2(0, 100));
            body.Update(Elapsed(100));
            Assert.True(body.AngularVelocity > 0);
            Assert.True(sprite.Orientation > 0);

            // Torque and spin are limited in both directions.
            body.SetMaxValues(1, 10, float.MaxValue, 5);
            body.AngularVelocity = 0;
            body.AddForceAtPoint(sprite.Position + new Vector2(10, 0), new Vector2(0, -1000));
            body.Update(Elapsed(100));
            // With the tighter caps, a push of -1000 at the same lever arm yields only -0.00099,
            // and a spin of -10 comes back as -1, so the limits hold on the negative side too.
            Assert.Equal(-0.00099f, body.AngularVelocity, 5);
            body.AngularVelocity = -10;
            body.Update(Elapsed(100));
            Assert.Equal(-1, body.AngularVelocity, 3);
        }

        class Probe : PRITARIOObject
        {
            /// <summary>
            /// Counts Draw calls, so the scene test can tell which objects were drawn.
            /// </summary>
            public int Draws;

            public override void Draw()
            {
                Draws++;
            }
        }

        class FlagFour : PRITARIOAnimator
        {
            /// <summary>
            /// Claims flag 4 and ignores updates; the test only needs it to be found by that flag.
            /// </summary>
            public FlagFour() : base((AnimatorFlags)4) { }

            public override void Update(GameTime gameTime) { }
        }

        [Fact]
        public void AnObjectHandsBackTheAnimatorOfAFlagItHoldsAndRefusesOneItLacks()
        {
            PRITARIOStaticSprite sprite = Body(Vector2.Zero, Vector2.Zero);
            FlagFour four = new FlagFour();
            sprite.AddAnimator(four);
            Assert.Same(four, sprite.GetAnimator((PRITARIOAnimator.AnimatorFlags)4));
            // Assert.Throws wants exactly Exception, so looking up a flag that no animator holds
            // must throw that base type and not a subclass.
            Assert.Throws<Exception>(() => sprite.GetAnimator((PRITARIOAnimator.AnimatorFlags)2));
        }

        [Fact]
        public void TheSceneUpdatesItsObjectsHandsBodiesToPhysicsAndDrawsTheVisibleOnes()
        {
            PRITARIOSceneManager scene = new PRITARIOSceneManager(s_game.Content, s_spriteBatch);
            PRITARIOStaticSprite left = Body(new Vector2(0, 0), new Vector2(10, 0));
            PRITARIOStaticSprite right = Body(new Vector2(20, 0), new Vector2(-10, 0));
            int contacts = 0;
            scene.PhysicsManager.CollisionCallback = delegate { contacts++; };
            Probe shown = new Probe(), hidden = new Probe { IsVisible = false };
            scene.Add(left);
            scene.Add(right);
            scene.Add(shown);
            scene.Add(hidden);

            // One scene update runs physics on the two overlapping bodies, which gives one contact
            // and turns the left body round. Draw then reaches only the visible probe.
            scene.Update(Elapsed(0));
            scene.Draw();
            Assert.Equal(1, contacts);
            Assert.True(RigidBody(left).LinearVelocity.X < 0);
            Assert.Equal(1, shown.Draws);
            Assert.Equal(0, hidden.Draws);

            // Remove reports whether the object was there: true the first time and false the
            // second, and the removed probe is not drawn again.
            Assert.True(scene.Remove(shown));
            Assert.False(scene.Remove(shown));
            scene.Draw();
            Assert.Equal(1, shown.Draws);
        }

        [Fact]
        public void AStaticSpriteDrawsItsTextureWithAlphaAndSizesItsBounds()
        {
            // BlueSquare is 24x24 and drawn from its top-left at (100,100), so (110,110) is inside
            // and blue, while (130,110) is past x=124 and shows the background.
            PRITARIOStaticSprite sprite = new PRITARIOStaticSprite(s_spriteBatch, s_game.Content, "BlueSquare", new Vector2(100, 100));
            s_game.GraphicsDevice.Clear(Color.CornflowerBlue);
            sprite.Draw();
            Assert.Equal(System.Drawing.Color.FromArgb(0, 0, 255).ToArgb(), Screen().GetPixel(110, 110).ToArgb());
            Assert.Equal(System.Drawing.Color.FromArgb(100, 149, 237).ToArgb(), Screen().GetPixel(130, 110).ToArgb());

            // At alpha 0 the background must stay untouched, with flip and origin set as well.
            sprite.Alpha = 0;
            sprite.Flip = true;
            sprite.Origin = new Vector2(12, 12);
            s_game.GraphicsDevice.Clear(Color.CornflowerBlue);
            sprite.Draw();
            Assert.Equal(System.Drawing.Color.FromArgb(100, 149, 237).ToArgb(), Screen().GetPixel(100, 100).ToArgb());

            foreach (PRITARIOBounds.BoundType type in Enum.GetValues(typeof(PRITARIOBounds.BoundType)))
            {
                // With Origin (12,12) the bounds are centred on the position. Scale and Source
                // resize them at once: 24 at scale 1, 48 at scale 2, and 12 for a 6-pixel source.
                // The centre moves to (94,94) only after Update. Reload and the scale reset come
                // before the next pass, which expects width 24 again.
                sprite.GenerateBounds(type);
                Assert.Equal(type, sprite.Bounds.BoundingType);
                Assert.Equal(new Vector2(100, 100), sprite.Bounds.Center);
                Assert.Equal(24, sprite.Bounds.Width);
                sprite.Scale = new Vector2(2, 2);
                Assert.Equal(48, sprite.Bounds.Height);
                sprite.Source = new Rectangle(0, 0, 6, 6);
                Assert.Equal(12, sprite.Bounds.Width);
                sprite.Update(Elapsed(0));
                Assert.Equal(new Vector2(94, 94), sprite.Bounds.Center);
                sprite.Reload();
                sprite.Scale = new Vector2(1, 1);
            }
        }

        [Fact]
        public void AnAnimatedSpriteStepsThroughItsFramesAtItsRateAndLoopsOrStops()
        {
            foreach (bool loop in new[] { true, false })
            {
                PRITARIOAnimatedSprite sprite = new PRITARIOAnimatedSprite(s_spriteBatch, s_game.Content, Vector2.Zero, new PRITARIOAnimation(3, 32, 32, "Strip", loop));
                // Three frames at 10 per second last 100 ms each. 50 ms stays on frame 0, and 110
                // ms in total reaches frame 1, whose source starts at x=32; Reload keeps that
                // source. Two more 101 ms steps pass frame 2 and come back to 0, where a looping
                // strip keeps playing and a non-looping one is paused.
                sprite.FPS = 10;
                sprite.Update(Elapsed(50));
                Assert.Equal(0, sprite.CurrentFrame);
                sprite.Update(Elapsed(60));
                Assert.Equal(1, sprite.CurrentFrame);
                Assert.Equal(new Rectangle(32, 0, 32, 32), sprite.Source);
                sprite.Reload();
                Assert.Equal(new Rectangle(32, 0, 32, 32), sprite.Source);
                sprite.Update(Elapsed(101));
                sprite.Update(Elapsed(101));
                Assert.Equal(0, sprite.CurrentFrame);
                Assert.Equal(!loop, sprite.IsPaused);

                // A paused sprite does not advance. Setting CurrentFrame to TotalFrames, one past
                // the last index, reads back 2, and Draw must then run without error.
                sprite.IsPaused = true;
                sprite.Update(Elapsed(101));
                Assert.Equal(0, sprite.CurrentFrame);
                sprite.CurrentFrame = sprite.TotalFrames;
                Assert.Equal(2, sprite.CurrentFrame);
                sprite.Draw();
            }

            // One made without an animation updates until it is given one.
            new PRITARIOAnimatedSprite(s_spriteBatch, s_game.Content, Vector2.Zero).Update(Elapsed(50));
        }

        [Fact]
        public void ScreenTextDrawsItsTextAtItsPositionInItsColour()
        {
            PRITARIOScreenText text = new PRITARIOScreenText(s_spriteBatch, s_game.Content, "Font", new Vector2(200, 300));
            text.Text = "Hello";
            s_game.GraphicsDevice.Clear(Color.CornflowerBlue);
            // The white text is found by a red value above 200; before rotation it lies right of
            // and below (200,300).
            text.Draw();
            Assert.True(CountWhite(200, 300, 60, 25) > 20);
            Assert.Equal(0, CountWhite(100, 200, 60, 25));

            // A quarter turn about the position sends the text downward and to the left of x=200,
            // between x 175 and 200.
            text.Rotation = (float)Math.PI / 2;
            s_game.GraphicsDevice.Clear(Color.CornflowerBlue);
            text.Draw();
            Assert.Equal(0, CountWhite(200, 300, 60, 25));
            Assert.True(CountWhite(175, 300, 25, 60) > 20);
        }

        /// <summary>
        /// Only the red channel is tested: the background has red 100 and the blue square 0, so
        /// only light text pixels pass 200.
        /// </summary>
        static int CountWhite(int x, int y, int width, int height)
        {
            int count = 0;
            for (int i = x; i < x + width; i++)
                for (int j = y; j < y + height; j++)
                    if (Screen().GetPixel(i, j).R > 200)
                        count++;
            return count;
        }

        /// <summary>
        /// Keys here is the Windows Forms type, since only System.Windows.Forms brings it in. The
        /// window's protected OnKeyDown or OnKeyUp is called by reflection, so the stub keyboard
        /// sees the key as if it were typed.
        /// </summary>
        static void Key(string handler, Keys key)
        {
            Form window = (Form)Control.FromHandle(s_game.Window.Handle);
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { new KeyEventArgs(key) });
        }

        [Fact]
        public void InputMapsKeysForFourPlayersAndCanRemapThem()
        {
            PRITARIOInput input = new PRITARIOInput();
            // By default the Left key counts as LEFT for every player, ONE and FOUR alike, and
            // never as RIGHT.
            Assert.True(input.IsKeyUp(PRITARIOInput.ePRITARIOPlayer.ONE, PRITARIOInput.ePRITARIOKeys.LEFT));
            Key("OnKeyDown", Keys.Left);
            Assert.True(input.IsKeyDown(PRITARIOInput.ePRITARIOPlayer.ONE, PRITARIOInput.ePRITARIOKeys.LEFT));
            Assert.True(input.IsKeyDown(PRITARIOInput.ePRITARIOPlayer.FOUR, PRITARIOInput.ePRITARIOKeys.LEFT));
            Assert.False(input.IsKeyDown(PRITARIOInput.ePRITARIOPlayer.ONE, PRITARIOInput.ePRITARIOKeys.RIGHT));
            Assert.False(input.IsKeyUp(PRITARIOInput.ePRITARIOPlayer.ONE, PRITARIOInput.ePRITARIOKeys.LEFT));
            Key("OnKeyUp", Keys.Left);
            Assert.True(input.IsKeyUp(PRITARIOInput.ePRITARIOPlayer.ONE, PRITARIOInput.ePRITARIOKeys.LEFT));

            // The XNA Keys is written out in full because Keys alone is the Windows Forms type
            // here. Remapping player TWO's A to Enter affects only TWO, and a mapping for
            // NUM_PLAYERS is accepted without throwing.
            input.MapKeyboardKeys(PRITARIOInput.ePRITARIOPlayer.TWO, PRITARIOInput.ePRITARIOKeys.A, Microsoft.Xna.Framework.Input.Keys.Enter);
            input.MapKeyboardKeys(PRITARIOInput.ePRITARIOPlayer.NUM_PLAYERS, PRITARIOInput.ePRITARIOKeys.A, Microsoft.Xna.Framework.Input.Keys.Enter);
            Key("OnKeyDown", Keys.Enter);
            Assert.True(input.IsKeyDown(PRITARIOInput.ePRITARIOPlayer.TWO, PRITARIOInput.ePRITARIOKeys.A));
            Assert.False(input.IsKeyDown(PRITARIOInput.ePRITARIOPlayer.ONE, PRITARIOInput.ePRITARIOKeys.A));
            // Enter still counts as START for player ONE, while NUM_PLAYERS reads as neither down
            // nor up.
            Assert.True(input.IsKeyDown(PRITARIOInput.ePRITARIOPlayer.ONE, PRITARIOInput.ePRITARIOKeys.START));
            Assert.False(input.IsKeyDown(PRITARIOInput.ePRITARIOPlayer.NUM_PLAYERS, PRITARIOInput.ePRITARIOKeys.START));
            Assert.False(input.IsKeyUp(PRITARIOInput.ePRITARIOPlayer.NUM_PLAYERS, PRITARIOInput.ePRITARIOKeys.START));
            // Releasing Enter keeps the shared static key set clear for later tests.
            Key("OnKeyUp", Keys.Enter);
        }
    }
}
