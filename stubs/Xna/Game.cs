// Stand-in for the XNA Framework 4.0 (Microsoft.Xna.Framework): the game loop, run on a WinForms timer
// inside Application.Run, with a WinForms Form as the game's window.
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public class Game
    {
        internal GraphicsDeviceManager m_graphicsDeviceManager;
        bool m_resetElapsedTime;

        public Game()
        {
            Window = new GameWindow();
            Content = new ContentManager();
        }

        public ContentManager Content { get; private set; }

        public GameWindow Window { get; private set; }

        public GraphicsDevice GraphicsDevice
        {
            get { return m_graphicsDeviceManager.GraphicsDevice; }
        }

        // Shows the game window and calls Update and Draw about 60 times a second until the
        // application exits or the game window is closed.
        public void Run()
        {
            Window.Form.FormClosed += delegate { Application.ExitThread(); };
            Window.Form.Show();
            Initialize();

            Stopwatch clock = Stopwatch.StartNew();
            TimeSpan last = TimeSpan.Zero;
            using (Timer timer = new Timer())
            {
                timer.Interval = 16;
                timer.Tick += delegate
                {
                    TimeSpan now = clock.Elapsed;
                    GameTime gameTime = new GameTime(now, m_resetElapsedTime ? TimeSpan.Zero : now - last);
                    m_resetElapsedTime = false;
                    last = now;
                    Update(gameTime);
                    Draw(gameTime);
                    GraphicsDevice.Present();
                };
                timer.Start();
                Application.Run();
            }
            UnloadContent();
        }

        public void ResetElapsedTime()
        {
            m_resetElapsedTime = true;
        }

        protected virtual void Initialize()
        {
            LoadContent();
        }

        protected virtual void LoadContent()
        {
        }

        protected virtual void UnloadContent()
        {
        }

        protected virtual void Update(GameTime gameTime)
        {
        }

        protected virtual void Draw(GameTime gameTime)
        {
        }
    }

    public class GameWindow
    {
        internal readonly Form Form = new GameForm();

        internal GameWindow()
        {
            Form.ClientSize = new System.Drawing.Size(800, 480);
            Form.KeyPreview = true;
            Form.KeyDown += delegate(object sender, KeyEventArgs e) { Keyboard.KeysDown.Add((Input.Keys)e.KeyValue); };
            Form.KeyUp += delegate(object sender, KeyEventArgs e) { Keyboard.KeysDown.Remove((Input.Keys)e.KeyValue); };
        }

        public IntPtr Handle
        {
            get { return Form.Handle; }
        }
    }

    // Mono leaves a form mapped on X11 when a VisibleChanged handler hides it while it is being shown,
    // so the game's window raises VisibleChanged once the show is over.
    class GameForm : Form
    {
        protected override void OnVisibleChanged(EventArgs e)
        {
            BeginInvoke(new Action(() => base.OnVisibleChanged(e)));
        }
    }

    public class GraphicsDeviceManager
    {
        Game m_game;
        GraphicsDevice m_graphicsDevice;

        public event EventHandler<PreparingDeviceSettingsEventArgs> PreparingDeviceSettings;

        public GraphicsDeviceManager(Game game)
        {
            m_game = game;
            game.m_graphicsDeviceManager = this;
        }

        // The device is made the first time it is wanted, drawing into the control of DeviceWindowHandle.
        public GraphicsDevice GraphicsDevice
        {
            get
            {
                if (m_graphicsDevice == null)
                {
                    GraphicsDeviceInformation information = new GraphicsDeviceInformation();
                    information.PresentationParameters.DeviceWindowHandle = m_game.Window.Handle;
                    if (PreparingDeviceSettings != null)
                        PreparingDeviceSettings(this, new PreparingDeviceSettingsEventArgs(information));
                    m_graphicsDevice = new GraphicsDevice(Control.FromHandle(information.PresentationParameters.DeviceWindowHandle));
                }
                return m_graphicsDevice;
            }
        }
    }

    public class GraphicsDeviceInformation
    {
        public PresentationParameters PresentationParameters { get; } = new PresentationParameters();
    }

    public class PreparingDeviceSettingsEventArgs : EventArgs
    {
        public PreparingDeviceSettingsEventArgs(GraphicsDeviceInformation information)
        {
            GraphicsDeviceInformation = information;
        }

        public GraphicsDeviceInformation GraphicsDeviceInformation { get; private set; }
    }
}
