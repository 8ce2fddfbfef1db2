/*
 * Renders one timed segment of an animated 3D scene in two passes, driven entirely by the shared
 * clock Globals.TIME. Init loads the models, textures and the Gauss.fx effect through ResMan and
 * builds keyframe paths for the camera, the moving cube and the globe. It must run before Render,
 * because Render uses the loaded models, m_RenderSurface and m_Effect. Each Render call first
 * draws the 3D objects chosen by time window, plus a spinning film overlay, into m_RenderSurface.
 * It then switches to the back buffer, draws a quad whose effect samples that surface's texture,
 * and lays the timed 2D text sprites on top.
 */
using System;
using System.Drawing;
using Tron;
using Microsoft.DirectX;
using Direct3D = Microsoft.DirectX.Direct3D;

namespace LorveRo
{
    /// <summary>
    /// Static-only class; callers use Init and Render, while the path setup, Init2D and Render2D
    /// helpers are private.
    /// </summary>
    class Scene01
    {
        /// <summary>
        /// Created here and created again in Init, so PATH01 is attached to the camera made in
        /// Init, not to this one.
        /// </summary>
        private static Camera m_Camera = new Camera();

        /// <summary>
        /// The model fields start as empty placeholders and are overwritten in Init by
        /// ResMan.GetModel, so any state set on a placeholder before Init would be lost.
        /// </summary>
        private static Model m_Back = new Model();
        /// <summary>
        /// While TIME is below 25, m_Cube is drawn twice per frame: once as the large grey block
        /// and once on its path. World is reset before each draw.
        /// </summary>
        private static Model m_Cube = new Model();
        /// <summary>
        /// One model drawn three times per frame at sizes 3, 2.3 and 1.6 around the same centre to
        /// form nested shells; each draw uses the World assigned just before its Render call.
        /// </summary>
        private static Model m_CubeCut = new Model();
        private static Model m_Globe = new Model();
        private static Model m_RenderTarget = new Model();

        private static Model m_BackPic = new Model();
        private static Model m_FrontPic = new Model();

        /// <summary>
        /// Drawn with RenderWithSpin into the offscreen surface, so it reaches the screen through
        /// the effect together with the 3D objects.
        /// </summary>
        private static Sprite2D m_Film = new Sprite2D(800, 600);
        /// <summary>
        /// Target of the first pass, created in Init and null until then; its Texture becomes the
        /// effect parameter glowTexture in the second pass.
        /// </summary>
        private static RenderSurface m_RenderSurface = null;
        /// <summary>
        /// Loaded from Gauss.fx in Init; Render selects its technique "RenderScene1" every frame.
        /// </summary>
        private static Direct3D.Effect m_Effect = null;

        //Texte
        private static Sprite2D m_TextHyperCube = new Sprite2D(800, 600);
        /// <summary>
        /// Like m_TextHyperCube, this sprite and the following ones are configured in Init2D and
        /// drawn in Render2D once TIME passes each sprite's own start time.
        /// </summary>
        private static Sprite2D m_TextCodex = new Sprite2D(800, 600);
        private static Sprite2D m_TextCode = new Sprite2D(800, 600);
        private static Sprite2D m_TextMathematics = new Sprite2D(800, 600);
        private static Sprite2D m_TextScripts = new Sprite2D(800, 600);
        private static Sprite2D m_TextSinus = new Sprite2D(800, 600);
        private static Sprite2D m_Text2N4 = new Sprite2D(800, 600);
        private static Sprite2D m_TextGator = new Sprite2D(800, 600);
        private static Sprite2D m_TextMusic = new Sprite2D(800, 600);
        private static Sprite2D m_TextModels = new Sprite2D(800, 600);
        private static Sprite2D m_TextGraphics = new Sprite2D(800, 600);
        private static Sprite2D m_TextNK = new Sprite2D(800, 600);
        private static Sprite2D m_TextYN = new Sprite2D(800, 600);
        private static Sprite2D m_TextWiffleCube = new Sprite2D(800, 600);
        private static Sprite2D m_TextKasten = new Sprite2D(800, 600);

        /// <summary>
        /// Set up in Init2D without fade values; it is shown at a fixed list of times via
        /// AddRenderTime and RenderSecond.
        /// </summary>
        private static Sprite2D m_TextKastenBlink = new Sprite2D(800, 600);

        private static Sprite2D m_TextLittleInfo = new Sprite2D(800, 600);

        /// <summary>
        /// Call once before Render. The models must be loaded before InitCameraPath, InitCubePath
        /// and InitGlobePath run, because those methods call CreatePath and AddKeyFrame on the
        /// loaded instances.
        /// </summary>
        public static void Init()
        {
            m_Camera = new Camera();
            m_Camera.UserControled = false;
            // Starting values only; every frame Render passes the result of FollowPath on PATH01
            // to SetupCamera.
            m_Camera.Position = new Vector3(0.0f, 0.5f, -7.0f);
            m_Camera.LookAt   = new Vector3(0.0f, 0.0f, 0.1f);

            m_Back   = ResMan.GetModel("BACK");
            m_Cube   = ResMan.GetModel("CUBE");
            m_CubeCut = ResMan.GetModel("CUBECUT");
            m_Globe  = ResMan.GetModel("GLOBE");
            m_RenderTarget = ResMan.GetModel("RENDERTARGET");

            // This is the quad that the second pass draws with the effect; it is loaded with the
            // same key as m_RenderTarget.
            m_FrontPic = ResMan.GetModel("RENDERTARGET");
            m_BackPic = ResMan.GetModel("RENDERTARGET");

            m_RenderSurface = new RenderSurface();
            m_Film.Texture = ResMan.GetTexture("FILM");
            m_Effect = Direct3D.Effect.FromFile(Engine.DeviceD3D,
                                                Globals.PATH_SHADERS + "Gauss.fx",
                                                null, null, Direct3D.ShaderFlags.NoPreShader, null);

            Init2D();

            // The three paths share the name PATH01 but belong to different objects, and they are
            // read back in Render through FollowPath.
            InitCameraPath();
            InitCubePath();
            InitGlobePath();
        }

        /// <summary>
        /// Call once per frame after Init. The first half draws into m_RenderSurface and closes it
        /// with EndScene; the second half draws to the back buffer using that surface's texture.
        /// Swapping the two halves would sample a texture that has not yet been drawn for this
        /// frame.
        /// </summary>
        public static void Render()
        {
            // Rendere die Szene :)
            Engine.BeginScene(m_RenderSurface, Color.DarkGray);
            Engine.SetFilterTrilinear(0);

            // The models are scaled by factors up to 20 through World, and scaling changes the
            // length of the normals used for lighting; normalizing keeps that shading correct.
            Engine.DeviceD3D.RenderState.NormalizeNormals = true;
            // A wider field of view of 1.185 radians is used for the offscreen scene than the
            // 0.785 used in the second pass.
            Engine.ProjectionMatrix = Matrix.PerspectiveFovLH(1.185f, // FOV
                                                                         1.3f, // Aspect
                                                                        0.05f, // Zn
                                                                      1000.0f);// Zf

            // The light direction set next is LookAt minus Position, read after this call. With
            // the Init values (0,0.5,-7) and (0,0,0.1) it would be (0,-0.5,7.1), pointing along
            // the view.
            Engine.SetupCamera(m_Camera.FollowPath(Globals.TIME, "PATH01"));

            // Da das Licht sich bewegen kann, die passenden Perspektive setzen.
            ((DirectionalLight)Engine.GetLight("LIGHT")).Direction = m_Camera.LookAt - m_Camera.Position;

            // Runs after the light direction is written, so this frame's direction is already in
            // place when the lights are set up.
            Engine.SetupLights();

            // The backdrop, scaled 20 and raised to y=3, is drawn every frame whatever the time.
            m_Back.Size     = new Vector3(20.0f, 20.0f, 20.0f);
            m_Back.Position = new Vector3(0.0f, 3.0f, 0.0f);
            m_Back.World    = Matrix.Scaling(m_Back.Size) * Matrix.Translation(m_Back.Position);
            m_Back.Render(Globals.TIME, true);

            // Until 68 s a large dim cube sits far below the scene at y=-28.5. A device material
            // with grey diffuse and emissive values of 50 and black ambient is set just before it
            // is drawn.
            if (Globals.TIME < 68.0f)
            {
                Direct3D.Material m = new Direct3D.Material();
                m.Diffuse  = Color.FromArgb(50, 50, 50);
                m.Ambient  = Color.Black;
                m.Emissive = Color.FromArgb(50, 50, 50);
                Engine.DeviceD3D.Material = m;
                m_Cube.Size     = new Vector3(5.5f, 5.5f, 5.5f);
                m_Cube.Position = new Vector3(0.0f, -28.5f, 0.0f);
                m_Cube.World    = Matrix.Scaling(m_Cube.Size) * Matrix.Translation(m_Cube.Position);
                m_Cube.Render(Globals.TIME, false);
            }

            // The windows 0–25, 25–46, 46–57, 57–57.3 and 57.3–71.3 are half-open and contiguous,
            // so at most one of them matches per frame. For negative TIME, or TIME at 71.3 or
            // later, none of these objects is drawn.
            if (Globals.TIME >= 00.0f && Globals.TIME < 25.0f)
            {
                m_Cube.Size      = new Vector3(3.0f, 3.0f, 3.0f);
                m_Cube.Position  = new Vector3(0.0f, 3.0f, 0.0f);
                // World now comes from the cube's PATH01, which rises from y=-20 at 0 s to y=3 at
                // 25 s. This replaces the matrix used for the grey draw above.
                m_Cube.World     = m_Cube.FollowPath(Globals.TIME, "PATH01");
                m_Cube.Render(Globals.TIME, true);

                m_Globe.Size     = new Vector3(2.0f, 2.0f, 2.0f);
                m_Globe.Position = new Vector3(0.0f, 8.0f, 0.0f);
                m_Globe.World    = m_Globe.FollowPath(Globals.TIME, "PATH01");

                // Flat shading applies only to the globe draw and is set back to Phong right
                // after, so the following draws are not faceted.
                Engine.DeviceD3D.RenderState.ShadeMode = Direct3D.ShadeMode.Flat;
                m_Globe.Render(Globals.TIME, true);
                Engine.DeviceD3D.RenderState.ShadeMode = Direct3D.ShadeMode.Phong;
            }
            // Static phase: the three shells share centre y=3 and have no rotation.
            if (Globals.TIME >= 25.0f && Globals.TIME < 46.0f)
            {
                m_CubeCut.Size     = new Vector3(3.0f, 3.0f, 3.0f);
                m_CubeCut.Position = new Vector3(0.0f, 3.0f, 0.0f);
                m_CubeCut.World    = Matrix.Scaling(m_CubeCut.Size) * Matrix.Translation(m_CubeCut.Position);
                m_CubeCut.Render(Globals.TIME, true);

                m_CubeCut.Size     = new Vector3(2.3f, 2.3f, 2.3f);
                m_CubeCut.World    = Matrix.Scaling(m_CubeCut.Size) * Matrix.Translation(m_CubeCut.Position);
                m_CubeCut.Render(Globals.TIME, true);

                m_CubeCut.Size     = new Vector3(01.6f, 01.6f, 01.6f);
                m_CubeCut.World    = Matrix.Scaling(m_CubeCut.Size) * Matrix.Translation(m_CubeCut.Position);
                m_CubeCut.Render(Globals.TIME, true);

                // The globe shrinks in steps: size 4.3 until 43.3 s, 2.6 until 44.6 s, then 1.2,
                // the size kept in all later windows. The outer check already limits TIME to below
                // 46, so the last test needs no upper bound.
                if (Globals.TIME >= 25.0f && Globals.TIME < 43.3f)
                {
                    m_Globe.Size = new Vector3(4.3f, 4.3f, 4.3f);
                }
                if (Globals.TIME >= 43.3f && Globals.TIME < 44.6f)
                {
                    m_Globe.Size = new Vector3(2.6f, 2.6f, 2.6f);
                }
                if (Globals.TIME >= 44.6f)
                {
                    m_Globe.Size = new Vector3(1.2f, 1.2f, 1.2f);
                }

                m_Globe.Position       = new Vector3(0.0f, 3.0f, 0.0f);
                m_Globe.World          = Matrix.Scaling(m_Globe.Size) * Matrix.Translation(m_Globe.Position);
                Engine.DeviceD3D.RenderState.ShadeMode = Direct3D.ShadeMode.Flat;
                m_Globe.Render(Globals.TIME, true);
                Engine.DeviceD3D.RenderState.ShadeMode = Direct3D.ShadeMode.Phong;
            }
            // Scaling, then RotationAxis, then Translation in DirectX row-vector order spins each
            // shell about its own centre before moving it to y=3. Spin rates are 200, 300 and 400
            // degrees per second; at TIME=50 the outer shell is at 10000°, which is 280° after
            // full turns.
            if (Globals.TIME >= 46.0f && Globals.TIME < 57.0f)
            {
                m_CubeCut.Size     = new Vector3(3.0f, 3.0f, 3.0f);
                m_CubeCut.Position = new Vector3(0.0f, 3.0f, 0.0f);
                m_CubeCut.World    = Matrix.Scaling(m_CubeCut.Size) * Matrix.RotationAxis(new Vector3(1.0f, 0.2f, 0.6f),         Engine.DegToRad(Globals.TIME * 200.0f)) * Matrix.Translation(m_CubeCut.Position);
                m_CubeCut.Render(Globals.TIME, true);

                m_CubeCut.Size     = new Vector3(2.3f, 2.3f, 2.3f);
                m_CubeCut.World    = Matrix.Scaling(m_CubeCut.Size) * Matrix.RotationAxis(new Vector3(-0.3f, -0.8f, 2.0f),         Engine.DegToRad(Globals.TIME * 300.0f)) * Matrix.Translation(m_CubeCut.Position);
                m_CubeCut.Render(Globals.TIME, true);

                m_CubeCut.Size     = new Vector3(01.6f, 01.6f, 01.6f);
                m_CubeCut.World    = Matrix.Scaling(m_CubeCut.Size) * Matrix.RotationAxis(new Vector3(0.6f, -0.3f, -1.2f),        Engine.DegToRad(Globals.TIME * 400.0f)) * Matrix.Translation(m_CubeCut.Position);
                m_CubeCut.Render(Globals.TIME, true);

                m_Globe.Size = new Vector3(1.2f, 1.2f, 1.2f);
                m_Globe.Position = new Vector3(0.0f, 3.0f, 0.0f);
                m_Globe.World = Matrix.Scaling(m_Globe.Size) * Matrix.Translation(m_Globe.Position);
                Engine.DeviceD3D.RenderState.ShadeMode = Direct3D.ShadeMode.Flat;
                m_Globe.Render(Globals.TIME, true);
                Engine.DeviceD3D.RenderState.ShadeMode = Direct3D.ShadeMode.Phong;
            }
            // For these 0.3 s the shells stand unrotated between the two spin phases. The next
            // phase uses different axes, so the pose jumps when it begins.
            if (Globals.TIME >= 57.0f && Globals.TIME < 57.3f)
            {
                m_CubeCut.Size     = new Vector3(3.0f, 3.0f, 3.0f);
                m_CubeCut.Position = new Vector3(0.0f, 3.0f, 0.0f);
                m_CubeCut.World    = Matrix.Scaling(m_CubeCut.Size) * Matrix.Translation(m_CubeCut.Position);
                m_CubeCut.Render(Globals.TIME, true);

                m_CubeCut.Size     = new Vector3(2.3f, 2.3f, 2.3f);
                m_CubeCut.World    = Matrix.Scaling(m_CubeCut.Size) * Matrix.Translation(m_CubeCut.Position);
                m_CubeCut.Render(Globals.TIME, true);

                m_CubeCut.Size     = new Vector3(01.6f, 01.6f, 01.6f);
                m_CubeCut.World    = Matrix.Scaling(m_CubeCut.Size) * Matrix.Translation(m_CubeCut.Position);
                m_CubeCut.Render(Globals.TIME, true);

                m_Globe.Size     = new Vector3(1.2f, 1.2f, 1.2f);
                m_Globe.Position = new Vector3(0.0f, 3.0f, 0.0f);
                m_Globe.World    = Matrix.Scaling(m_Globe.Size) * Matrix.Translation(m_Globe.Position);
                Engine.DeviceD3D.RenderState.ShadeMode = Direct3D.ShadeMode.Flat;
                m_Globe.Render(Globals.TIME, true);
                Engine.DeviceD3D.RenderState.ShadeMode = Direct3D.ShadeMode.Phong;
            }
            // Second spin phase with new axes and the same rates. It runs until 71.3 s, while
            // drawing the globe passes to another block at 68 s.
            if (Globals.TIME >= 57.3f && Globals.TIME < 71.3f)
            {
                m_CubeCut.Size     = new Vector3(3.0f, 3.0f, 3.0f);
                m_CubeCut.Position = new Vector3(0.0f, 3.0f, 0.0f);
                m_CubeCut.World    = Matrix.Scaling(m_CubeCut.Size) * Matrix.RotationAxis(new Vector3(-0.4f, -1.2f, 0.6f),         Engine.DegToRad(Globals.TIME * 200.0f)) * Matrix.Translation(m_CubeCut.Position);
                m_CubeCut.Render(Globals.TIME, true);

                m_CubeCut.Size     = new Vector3(2.3f, 2.3f, 2.3f);
                m_CubeCut.World    = Matrix.Scaling(m_CubeCut.Size) * Matrix.RotationAxis(new Vector3(1.0f, 0.3f, -1.0f),         Engine.DegToRad(Globals.TIME * 300.0f)) * Matrix.Translation(m_CubeCut.Position);
                m_CubeCut.Render(Globals.TIME, true);

                m_CubeCut.Size = new Vector3(01.6f, 01.6f, 01.6f);
                m_CubeCut.World = Matrix.Scaling(m_CubeCut.Size) * Matrix.RotationAxis(new Vector3(-0.2f, -0.5f, -0.2f), Engine.DegToRad(Globals.TIME * 400.0f)) * Matrix.Translation(m_CubeCut.Position);
                m_CubeCut.Render(Globals.TIME, true);

                // The static globe is drawn only until 68 s; after that the next block moves it
                // along its path, so it is drawn once per frame either way.
                if (Globals.TIME >= 57.3f && Globals.TIME < 68.0f)
                {
                    m_Globe.Size     = new Vector3(1.2f, 1.2f, 1.2f);
                    m_Globe.Position = new Vector3(0.0f, 3.0f, 0.0f);
                    m_Globe.World    = Matrix.Scaling(m_Globe.Size) * Matrix.Translation(m_Globe.Position);
                    Engine.DeviceD3D.RenderState.ShadeMode = Direct3D.ShadeMode.Flat;
                    m_Globe.Render(Globals.TIME, true);
                    Engine.DeviceD3D.RenderState.ShadeMode = Direct3D.ShadeMode.Phong;
                }
            }

            if (Globals.TIME >= 68.0f && Globals.TIME < 71.3f)
            {
                m_Globe.Size     = new Vector3(1.2f, 1.2f, 1.2f);
                m_Globe.Position = new Vector3(0.0f, 3.0f, 0.0f);
                // The globe's path holds y=8 at 25 s and at 68 s, then reaches -372 at 71.3 s. In
                // this 3.3 s window it falls 380 units, about 115 per second, while the camera's
                // last segment dives from y=15 to -360.
                m_Globe.World    = m_Globe.FollowPath(Globals.TIME, "PATH01");
                Engine.DeviceD3D.RenderState.ShadeMode = Direct3D.ShadeMode.Flat;
                m_Globe.Render(Globals.TIME, true);
                Engine.DeviceD3D.RenderState.ShadeMode = Direct3D.ShadeMode.Phong;
            }

            // The film sprite is blended into the offscreen image with SourceColor and
            // BlendFactor. Blending is switched off again before the pass ends, so the second pass
            // starts without it.
            Engine.EnableAlphablending(Direct3D.Blend.SourceColor,
                                       Direct3D.Blend.BlendFactor);
            Engine.SetFilterTrilinear(0);
            m_Film.RenderWithSpin(Globals.TIME);
            Engine.DisableAlphaBlending();

            // Szenen-Surface beenden
            Engine.EndScene(m_RenderSurface, EndSceneFlags.None);

            // Szene ein zweites mal neurendern ...
            Engine.BeginScene(Color.Black);
            Engine.SetupCamera(Globals.CAMERA);         // Der Camera werden noch Renderstates
            Engine.DeviceD3D.RenderState.Lighting = false; // zugewiesen
            // A narrower field of view of 0.785 radians is used for the quad pass; lighting was
            // turned off just above because the quad only shows the texture.
            Engine.ProjectionMatrix = Matrix.PerspectiveFovLH(0.785f, // FOV
                                                              1.3f, // Aspect
                                                              0.05f, // Zn
                                                              1000.0f);// Zf
            
            // Eineglühendes Backgound zeichnen
            m_FrontPic.Size     = new Vector3(1.0f, 1.0f, 1.0f);
            m_FrontPic.Position = new Vector3(0.0f, 0.0f, -0.1f);
            m_FrontPic.World    = Matrix.Scaling(m_FrontPic.Size) * Matrix.Translation(m_FrontPic.Position);
            // The quad is drawn once here without the effect, then again below once per effect
            // pass.
            m_FrontPic.Render(Globals.TIME, false);
            m_Effect.Technique = "RenderScene1";
            // Despite the parameter name, the value is the quad's world times view times
            // projection. It reads the device transforms at this point, so the camera and
            // projection calls above must come first.
            m_Effect.SetValue("matViewProjection", m_FrontPic.World * Engine.DeviceD3D.Transform.View * Engine.DeviceD3D.Transform.Projection);
            // This is the first pass's output, already completed by the EndScene on
            // m_RenderSurface.
            m_Effect.SetValue("glowTexture", m_RenderSurface.Texture);
            // Begin returns the technique's pass count. Each pass wraps one quad draw in BeginPass
            // and EndPass, and End closes the effect after the last pass.
            int nPasses = m_Effect.Begin(0);
            for (int p = 0; p < nPasses; p++)
            {
                m_Effect.BeginPass(p);
                m_FrontPic.Render(Globals.TIME, false);
                m_Effect.EndPass();
            }
            m_Effect.End();

            Engine.EnableAlphablending(Direct3D.Blend.SourceColor,
                                       Direct3D.Blend.BlendFactor);
            Engine.SetFilterTrilinear(0);
            // The text is drawn after the effect quad, straight onto the back buffer, so it does
            // not go through the effect.
            Render2D();
            Engine.DisableAlphaBlending();

            // Szenen-Surface beenden
            Engine.EndScene(null, EndSceneFlags.None);
        }

        /// <summary>
        /// One KeyFrame object is reused for all seven segments, and each AddKeyFrame receives
        /// k.Clone(). Every segment's P1 equals the previous P4, so the curve joins without a jump;
        /// for example, the first segment ends at (0,15,0.1), where the second begins. Segments
        /// start at 0, 25, 46, 51, 56, 61 and 68 s.
        /// </summary>
        private static void InitCameraPath()
        {
            KeyFrame k = new KeyFrame();

            m_Camera.CreatePath("PATH01");
            k.Type = (int)KeyframeType.Curved;

            k.Time = 0.0f;
            k.CurveRunTime = 25.0f;
            k.LookAtStart = new Vector3(0.0f, 8.0f, 0.1f);
            k.LookAtEnd   = new Vector3(0.0f, -5.0f, 0.1f);
            k.P1 = new Vector3(-30.0f, -30.0f, -30.0f);
            k.P2 = new Vector3( 12.0f,   7.0f,  -5.0f);
            k.P3 = new Vector3(  6.0f,  12.0f,   0.0f);
            k.P4 = new Vector3(  0.0f,  15.0f,   0.1f);
            m_Camera.AddKeyFrame("PATH01", k.Clone());

            k.Type = (int)KeyframeType.Curved;
            // The start time is taken from the previous CurveRunTime of 25 before that field is
            // overwritten with 20, so these two assignments must stay in this order.
            k.Time = k.CurveRunTime;
            k.CurveRunTime = 20.0f;
            k.LookAtStart = new Vector3(0.0f, -5.0f, 0.0f);
            k.LookAtEnd   = new Vector3(0.0f, 3.0f, 0.0f);
            k.P1 = new Vector3(  0.0f,  15.0f,   0.1f);
            k.P2 = new Vector3( -6.0f,  12.0f,   0.0f);
            k.P3 = new Vector3(-12.0f,   7.0f,  -5.0f);
            k.P4 = new Vector3(  0.0f,   3.0f, -10.0f);
            m_Camera.AddKeyFrame("PATH01", k.Clone());

            k.Type = (int)KeyframeType.Curved;
            // From here on, start times are given explicitly; the previous segment runs from 25
            // for 20 s, to 45.
            k.Time = 46.0f;
            k.CurveRunTime = 5.0f;
            k.LookAtStart = new Vector3(0.0f, 3.0f, 0.0f);
            k.LookAtEnd   = new Vector3(0.0f, 3.0f, 0.0f);
            k.P1 = new Vector3(  0.0f,  3.0f, -10.0f);
            k.P2 = new Vector3(-27.0f,-27.0f,   5.0f);
            k.P3 = new Vector3( 22.0f,  9.0f,  28.0f);
            k.P4 = new Vector3(  9.0f, -4.0f, -10.0f);
            m_Camera.AddKeyFrame("PATH01", k.Clone());

            k.Type = (int)KeyframeType.Curved;
            k.Time = 51.0f;
            k.CurveRunTime = 5.0f;
            k.LookAtStart = new Vector3(0.0f, 3.0f, 0.0f);
            k.LookAtEnd   = new Vector3(0.0f, 3.0f, 0.0f);
            k.P1 = new Vector3(  9.0f,  -4.0f, -10.0f);
            k.P2 = new Vector3(-18.0f,28.0f, -19.0f);
            k.P3 = new Vector3( 27.0f,-27.0f, -24.0f);
            k.P4 = new Vector3( 16.0f, -5.0f,  23.0f);
            m_Camera.AddKeyFrame("PATH01", k.Clone());

            k.Type = (int)KeyframeType.Curved;
            k.Time = 56.0f;
            k.CurveRunTime = 5.0f;
            k.LookAtStart = new Vector3(0.0f, 3.0f, 0.0f);
            k.LookAtEnd   = new Vector3(0.0f, 3.0f, 0.0f);
            k.P1 = new Vector3(16.0f,-5.0f,   23.0f);
            k.P2 = new Vector3(-7.0f,-12.0f,   7.0f);
            k.P3 = new Vector3( 7.0f, 20.0f,  -7.0f);
            k.P4 = new Vector3(-28.0f,-25.0f,-26.0f);
            m_Camera.AddKeyFrame("PATH01", k.Clone());

            k.Type = (int)KeyframeType.Curved;
            k.Time = 61.0f;
            k.CurveRunTime = 7.0f;
            k.LookAtStart = new Vector3(0.0f,  3.0f,  0.0f);
            k.LookAtEnd   = new Vector3(0.0f,  3.0f,  0.1f);
            k.P1 = new Vector3(-28.0f,-25.0f, -26.0f);
            k.P2 = new Vector3(-25.0f,-26.0f,  19.0f);
            k.P3 = new Vector3( 24.0f,  5.0f, -10.0f);
            k.P4 = new Vector3(  0.0f, 15.0f,   0.0f);
            m_Camera.AddKeyFrame("PATH01", k.Clone());

            k.Type = (int)KeyframeType.Curved;
            k.Time = 68.0f;
            k.CurveRunTime = 3.3f;
            // The final segment looks far down, from y=-400 to -500, while the camera moves from
            // y=15 to -360 in 3.3 s, ending at 71.3 s.
            k.LookAtStart = new Vector3(0.0f, -400.0f, 0.1f);
            k.LookAtEnd   = new Vector3(0.0f, -500.0f, 0.1f);
            k.P1 = new Vector3(  0.0f,  15.0f,  0.0f);
            k.P2 = new Vector3(  0.5f,-100.0f,  0.5f);
            k.P3 = new Vector3( -0.5f,-200.0f, -0.5f);
            k.P4 = new Vector3(  0.0f,-360.0f,  0.0f);
            m_Camera.AddKeyFrame("PATH01", k.Clone());
        }

        /// <summary>
        /// Two straight keyframes move the cube from y=-20 at 0 s to y=3 at 25 s, the height where
        /// the cut shells appear from 25 s onward.
        /// </summary>
        private static void InitCubePath()
        {
            KeyFrame k = new KeyFrame();

            m_Cube.CreatePath("PATH01");

            k.Type        = (int)KeyframeType.Straight;
            k.Time        = 0.0f;
            k.Translation = new Vector3(0.0f, -20.0f, 0.0f);
            m_Cube.AddKeyFrame("PATH01", k.Clone());

            k.Type        = (int)KeyframeType.Straight;
            k.Time        = 25.0f;
            k.Translation = new Vector3(0.0f, 3.0f, 0.0f);
            m_Cube.AddKeyFrame("PATH01", k.Clone());
        }

        /// <summary>
        /// Four straight keyframes: y=31 at 0 s, y=8 at 25 s and at 68 s, then y=-372 at 71.3 s.
        /// Render only uses this path from 0 to 25 s and from 68 to 71.3 s.
        /// </summary>
        private static void InitGlobePath()
        {
            KeyFrame k = new KeyFrame();

            m_Globe.CreatePath("PATH01");

            k.Type        = (int)KeyframeType.Straight;
            k.Time        = 0.0f;
            k.Translation = new Vector3(0.0f, 31.0f, 0.0f);
            m_Globe.AddKeyFrame("PATH01", k.Clone());

            k.Type        = (int)KeyframeType.Straight;
            k.Time        = 25.0f;
            k.Translation = new Vector3(0.0f, 8.0f, 0.0f);
            m_Globe.AddKeyFrame("PATH01", k.Clone());

            k.Type        = (int)KeyframeType.Straight;
            k.Time        = 68.0f;
            k.Translation = new Vector3(0.0f, 8.0f, 0.0f);
            m_Globe.AddKeyFrame("PATH01", k.Clone());

            k.Type        = (int)KeyframeType.Straight;
            k.Time        = 71.3f;
            k.Translation = new Vector3(0.0f, -372.0f, 0.0f);
            m_Globe.AddKeyFrame("PATH01", k.Clone());
        }

        /// <summary>
        /// The fade sprites get a 0.5 s FadeDuration (0.1 s for m_TextKasten), FadeOut, and a
        /// FadeStayStill of 2 to 5.5. The two blink sprites instead use TimeToShow 1.0 with render
        /// times 50, 52, 54 and 56.
        /// </summary>
        private static void Init2D()
        {
            m_TextHyperCube.FadeDuration = 0.5f;
            m_TextHyperCube.FadeOut      = true;
            m_TextHyperCube.FadeStayStill = 3.0f;
            m_TextHyperCube.Texture = ResMan.GetTexture("HYPERCUBE");

            m_TextCodex.FadeDuration = 0.5f;
            m_TextCodex.FadeOut      = true;
            m_TextCodex.FadeStayStill = 5.0f;
            m_TextCodex.Texture = ResMan.GetTexture("CODEX");

            m_TextCode.FadeDuration = 0.5f;
            m_TextCode.FadeOut      = true;
            m_TextCode.FadeStayStill = 2.0f;
            m_TextCode.Texture = ResMan.GetTexture("CODE");

            m_TextMathematics.FadeDuration = 0.5f;
            m_TextMathematics.FadeOut      = true;
            m_TextMathematics.FadeStayStill = 2.0f;
            m_TextMathematics.Texture = ResMan.GetTexture("MATHEMATICS");

            m_TextScripts.FadeDuration = 0.5f;
            m_TextScripts.FadeOut      = true;
            m_TextScripts.FadeStayStill = 2.0f;
            m_TextScripts.Texture = ResMan.GetTexture("SCRIPTS");

            m_TextSinus.FadeDuration = 0.5f;
            m_TextSinus.FadeOut      = true;
            m_TextSinus.FadeStayStill = 2.0f;
            m_TextSinus.Texture = ResMan.GetTexture("SINUS");

            m_Text2N4.FadeDuration = 0.5f;
            m_Text2N4.FadeOut      = true;
            m_Text2N4.FadeStayStill = 2.0f;
            m_Text2N4.Texture = ResMan.GetTexture("2N4");

            m_TextGator.FadeDuration = 0.5f;
            m_TextGator.FadeOut      = true;
            m_TextGator.FadeStayStill = 5.0f;
            m_TextGator.Texture = ResMan.GetTexture("GATOR");

            m_TextMusic.FadeDuration = 0.5f;
            m_TextMusic.FadeOut      = true;
            m_TextMusic.FadeStayStill = 2.0f;
            m_TextMusic.Texture = ResMan.GetTexture("MUSIC");

            m_TextModels.FadeDuration = 0.5f;
            m_TextModels.FadeOut      = true;
            m_TextModels.FadeStayStill = 2.0f;
            m_TextModels.Texture = ResMan.GetTexture("MODELS");

            m_TextGraphics.FadeDuration = 0.5f;
            m_TextGraphics.FadeOut      = true;
            m_TextGraphics.FadeStayStill = 2.0f;
            m_TextGraphics.Texture = ResMan.GetTexture("GRAPHICS");

            m_TextNK.FadeDuration = 0.5f;
            m_TextNK.FadeOut      = true;
            m_TextNK.FadeStayStill = 2.0f;
            m_TextNK.Texture = ResMan.GetTexture("NK");

            m_TextYN.FadeDuration = 0.5f;
            m_TextYN.FadeOut      = true;
            m_TextYN.FadeStayStill = 2.0f;
            m_TextYN.Texture = ResMan.GetTexture("YN");

            // These render times match those of m_TextWiffleCube exactly, and Render2D places both
            // sprites at (400,300).
            m_TextKastenBlink.TimeToShow = 1.0f;
            m_TextKastenBlink.AddRenderTime(50.0f);
            m_TextKastenBlink.AddRenderTime(52.0f);
            m_TextKastenBlink.AddRenderTime(54.0f);
            m_TextKastenBlink.AddRenderTime(56.0f);
            m_TextKastenBlink.Texture = ResMan.GetTexture("KASTEN");

            m_TextKasten.FadeDuration = 0.1f;
            m_TextKasten.FadeOut      = true;
            m_TextKasten.FadeStayStill = 5.5f;
            // Same texture key as m_TextKastenBlink; this copy is faded in from 58 s by Render2D.
            m_TextKasten.Texture = ResMan.GetTexture("KASTEN");

            m_TextWiffleCube.TimeToShow = 1.0f;
            m_TextWiffleCube.AddRenderTime(50.0f);
            m_TextWiffleCube.AddRenderTime(52.0f);
            m_TextWiffleCube.AddRenderTime(54.0f);
            m_TextWiffleCube.AddRenderTime(56.0f);
            m_TextWiffleCube.Texture = ResMan.GetTexture("WIFFLECUBE");
        }

        /// <summary>
        /// Each fade sprite starts once TIME passes its threshold, and from then on it is drawn
        /// every frame. Fade receives the absolute TIME. X is shifted by a fixed step per call and
        /// never reset, so the drift depends on frame rate; +0.3 per frame at 60 frames per second
        /// moves 18 units per second.
        /// </summary>
        private static void Render2D()
        {
            if(Globals.TIME >= 0.0f)
            {
                // Pinned at the origin on every call, unlike the drifting sprites below.
                m_TextHyperCube.Position = new Vector2(0.0f, 0.0f);
                m_TextHyperCube.Fade(Globals.TIME);
            }
            if(Globals.TIME >= 04.0f)
            {
                // The new X is built from the current one, so the offset accumulates over frames.
                m_TextCodex.Position = new Vector2(m_TextCodex.Position.X + 0.3f, 0.0f);
                m_TextCodex.Fade(Globals.TIME);
            }
            if(Globals.TIME >= 05.0f)
            {
                m_TextCode.Position = new Vector2(m_TextCode.Position.X + 0.5f, 0.0f);
                m_TextCode.Fade(Globals.TIME);
            }
            if(Globals.TIME >= 05.5f)
            {
                m_TextMathematics.Position = new Vector2(m_TextMathematics.Position.X - 0.6f, 0.0f);
                m_TextMathematics.Fade(Globals.TIME);
            }
            if(Globals.TIME >= 06.0f)
            {
                m_TextScripts.Position = new Vector2(m_TextScripts.Position.X - 0.5f, 0.0f);
                m_TextScripts.Fade(Globals.TIME);
            }
            if(Globals.TIME >= 06.5f)
            {
                m_TextSinus.Position = new Vector2(m_TextSinus.Position.X - 0.4f, 0.0f);
                m_TextSinus.Fade(Globals.TIME);
            }
            if(Globals.TIME >= 07.0f)
            {
                m_Text2N4.Position = new Vector2(m_Text2N4.Position.X + 0.3f, 0.0f);
                m_Text2N4.Fade(Globals.TIME);
            }
            if(Globals.TIME >= 10.0f)
            {
                m_TextGator.Position = new Vector2(m_TextGator.Position.X + 0.3f, 0.0f);
                m_TextGator.Fade(Globals.TIME);
            }
            if (Globals.TIME >= 10.5f)
            {
                m_TextMusic.Position = new Vector2(m_TextMusic.Position.X - 0.3f, 0.0f);
                m_TextMusic.Fade(Globals.TIME);
            }
            if (Globals.TIME >= 11.0f)
            {
                m_TextModels.Position = new Vector2(m_TextModels.Position.X - 0.6f, 0.0f);
                m_TextModels.Fade(Globals.TIME);
            }
            if (Globals.TIME >= 11.5f)
            {
                m_TextGraphics.Position = new Vector2(m_TextGraphics.Position.X + 0.4f, 0.0f);
                m_TextGraphics.Fade(Globals.TIME);
            }
            if (Globals.TIME >= 12.0f)
            {
                m_TextNK.Position = new Vector2(m_TextNK.Position.X - 0.3f, 0.0f);
                m_TextNK.Fade(Globals.TIME);
            }
            if (Globals.TIME >= 12.5f)
            {
                m_TextYN.Position = new Vector2(m_TextYN.Position.X + 0.4f, 0.0f);
                m_TextYN.Fade(Globals.TIME);
            }
            // No start check here; RenderSecond is called every frame with the current TIME.
            m_TextKastenBlink.Position = new Vector2(400.0f, 300.0f);
            m_TextKastenBlink.RenderSecond(Globals.TIME);
            // From 58 s the box texture fades in at the origin with its 0.1 s fade and 5.5 s hold.
            if (Globals.TIME >= 58.0f)
            {
                m_TextKasten.Position = new Vector2(0.0f, 0.0f);
                m_TextKasten.Fade(Globals.TIME);
            }
            // Shares position and render times with the blink box drawn above, and is drawn after
            // it.
            m_TextWiffleCube.Position = new Vector2(400.0f, 300.0f);
            m_TextWiffleCube.RenderSecond(Globals.TIME);
        }
    }
}
