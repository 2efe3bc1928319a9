/*
 * Builds the OpenGL ES 2.0 shader programs, vertex-attribute handles, native buffers and textures
 * that the renderer draws with. The program builders share one path: they pass each GLSL source
 * string through LoadShader, create a program, attach both shaders, link it, and check the link
 * status. Each returns the program name, or 0 after logging under the "ESShader" tag. Each
 * Build...Handle method takes a linked program, looks up attribute and uniform locations by the
 * exact names used in that program's source, and enables the attribute arrays, so the builder
 * passed in must be the matching one. The class keeps no state of its own. Every call acts on the
 * GL context current on the calling thread, so that context must exist before any method here
 * runs.
 */
using System.IO;
using Android.Graphics;
using Android.Opengl;
using Android.Util;
using Java.Nio;

namespace ELRONIA
{
    /// <summary>
    /// Has no fields, so the same program or texture can be built as many times as needed; each
    /// call creates new GL objects that the caller then owns and must delete.
    /// </summary>
    public static class GLES20Helper
    {
        /// <summary>
        /// Builds the program for flat-coloured geometry: each vertex carries its own colour and a
        /// position that is transformed by u_MVPMatrix. Pair it with BuildBasicHandle.
        /// </summary>
        public static int GetBasicProgramHandle()
        {
            int vertexShader;
            int fragmentShader;
            int progHandle;
            // GlGetProgramiv writes its answer into an array at the given offset rather than
            // returning it, so a one-element array receives the link status.
            int[] linked = new int[1];

            // The vertex colour is copied into v_Color, and GL interpolates it across the
            // primitive before the fragment shader writes it out unchanged.
            string vertexShaderStr = 
            @"
                uniform mat4 u_MVPMatrix;
                attribute vec4 a_Position;
                attribute vec4 a_Color;
 
                varying vec4 v_Color;

                void main()
                {
                    v_Color = a_Color;
                    gl_Position = u_MVPMatrix * a_Position;
                }";

            string fragmentShaderStr = 
            @"
                precision mediump float;

                varying vec4 v_Color;

                void main()
                {
                    gl_FragColor = v_Color;
                }";

            vertexShader = LoadShader(GLES20.GlVertexShader, vertexShaderStr);

            // Nothing has been created yet when this fails, so returning 0 leaves no GL objects
            // behind; LoadShader has already logged the compile error.
            if(vertexShader == 0)
            {
                return 0;
            }

            fragmentShader = LoadShader(GLES20.GlFragmentShader, fragmentShaderStr);

            // The vertex shader compiled but the fragment shader did not, so the vertex shader is
            // deleted before the method returns 0.
            if(fragmentShader == 0)
            {
                GLES20.GlDeleteShader(vertexShader);
                return 0;
            }

            // GlCreateProgram returns 0 when no program object could be created, and this method
            // passes that 0 on as its own failure value.
            progHandle = GLES20.GlCreateProgram();

            if(progHandle == 0)
            {
                return 0;
            }

            GLES20.GlAttachShader(progHandle, vertexShader);
            GLES20.GlAttachShader(progHandle, fragmentShader);
            GLES20.GlLinkProgram(progHandle);
            // Linking can fail even when both stages compile, for example when the vertex shader's
            // varyings and the fragment shader's varyings do not match in name or type.
            GLES20.GlGetProgramiv(progHandle, GLES20.GlLinkStatus, linked, 0);

            if(linked[0] == 0)
            {
                // The program info log holds the linker's own message, and it is logged on the
                // line after this fixed header.
                Log.Error("ESShader", "Error linking program:");
                Log.Error("ESShader", GLES20.GlGetProgramInfoLog(progHandle));
                GLES20.GlDeleteProgram(progHandle);
                return 0;
            }

            // Free up no longer needed shader resources
            GLES20.GlDeleteShader(vertexShader);
            // Because both shaders are still attached to the linked program, GL only flags them
            // for deletion here; their storage is released when the program itself is deleted.
            GLES20.GlDeleteShader(fragmentShader);

            // A nonzero result is ready for GlUseProgram and for BuildBasicHandle.
            return progHandle;
        }

        /// <summary>
        /// Reads the a_Position and a_Color locations from a program built by
        /// GetBasicProgramHandle. GlGetAttribLocation returns -1 for any name the program does not
        /// declare as an active attribute, so a program from another builder does not fit this
        /// method.
        /// </summary>
        public static BasicGLHandle BuildBasicHandle(int program)
        {
            BasicGLHandle handle = new BasicGLHandle();
            handle.a_Position = GLES20.GlGetAttribLocation(program, "a_Position");
            handle.a_Color = GLES20.GlGetAttribLocation(program, "a_Color");

            // In GLES 2.0 the enabled state of a vertex attribute array is held by the context,
            // not by the program. These arrays therefore stay enabled for every later draw until
            // something disables them.
            GLES20.GlEnableVertexAttribArray(handle.a_Position);
            GLES20.GlEnableVertexAttribArray(handle.a_Color);

            return handle;
        }

        /// <summary>
        /// Builds the program for drawing one 2D texture. The vertex shader applies no matrix, so
        /// a_Position must already be in clip space, and only coordinates between -1 and 1 reach
        /// the screen.
        /// </summary>
        public static int GetBasicTextureProgramHandle()
        {
            int vertexShader;
            int fragmentShader;
            int progHandle;
            int[] linked = new int[1];

            string vertexShaderStr = 
            @" 
                attribute vec4 a_Position;
                attribute vec2 a_TexCoordinate;
 
                varying vec2 v_TexCoordinate;
 
                void main() 
                {
                    v_TexCoordinate = a_TexCoordinate;
                    
                    gl_Position = a_Position;
                }";

            // Sampler uniforms start at 0 after linking, so unless u_Texture is set, the shader
            // reads whichever texture is bound to unit 0.
            string fragmentShaderStr = 
            @"
                precision mediump float;
 
                uniform sampler2D u_Texture;
                varying vec2 v_TexCoordinate;
 
                void main() 
                {
                    gl_FragColor = texture2D(u_Texture, v_TexCoordinate);
                }";

            vertexShader = LoadShader(GLES20.GlVertexShader, vertexShaderStr);

            if(vertexShader == 0)
            {
                return 0;
            }

            fragmentShader = LoadShader(GLES20.GlFragmentShader, fragmentShaderStr);

            if(fragmentShader == 0)
            {
                GLES20.GlDeleteShader(vertexShader);
                return 0;
            }

            progHandle = GLES20.GlCreateProgram();

            if(progHandle == 0)
            {
                return 0;
            }

            GLES20.GlAttachShader(progHandle, vertexShader);
            GLES20.GlAttachShader(progHandle, fragmentShader);
            GLES20.GlLinkProgram(progHandle);
            GLES20.GlGetProgramiv(progHandle, GLES20.GlLinkStatus, linked, 0);

            if(linked[0] == 0)
            {
                Log.Error("ESShader", "Error linking program:");
                Log.Error("ESShader", GLES20.GlGetProgramInfoLog(progHandle));
                GLES20.GlDeleteProgram(progHandle);
                return 0;
            }

            // Free up no longer needed shader resources
            GLES20.GlDeleteShader(vertexShader);
            GLES20.GlDeleteShader(fragmentShader);

            return progHandle;
        }

        /// <summary>
        /// Builds a program that mirrors the texture left to right around its centre, with the
        /// mirrored strip chosen by u_MirrorOffset. Pair it with BuildMirrorTextureHandle.
        /// </summary>
        public static int GetMirrorHorizontalTextureProgramHandle()
        {
            int vertexShader;
            int fragmentShader;
            int progHandle;
            int[] linked = new int[1];

            string vertexShaderStr = 
            @" 
                attribute vec4 a_Position;
                attribute vec2 a_TexCoordinate;
 
                varying vec2 v_TexCoordinate;
 
                void main() {
                    v_TexCoordinate = a_TexCoordinate;
                    gl_Position = a_Position;
                }";

            // With u_MirrorOffset 0, the left half maps x 0..0.5 to 0.5..1.0, and the right half
            // maps x 1.0 down to 0.5 onto 0.5..1.0 again, so both halves show the same source
            // strip, one reversed. Both halves meet at 1.0 when x is 0.5. With offset 0.25, both
            // halves sample from the 0.25..0.75 strip instead. This shader declares no default
            // float precision, so every float in it carries its own precision qualifier, which
            // GLSL ES fragment shaders require.
            string fragmentShaderStr = 
            @"
                varying highp vec2 v_TexCoordinate;
                
                uniform sampler2D u_Texture;
                uniform lowp float u_MirrorOffset;
                
                void main()
                {
                    mediump vec2 p = v_TexCoordinate;
                    
                    if (p.x > 0.5)
                    {
                        p.x =  1.5 - p.x - u_MirrorOffset;
                    }
                    else
                    {
                        p.x = p.x - u_MirrorOffset + 0.5;
                    }

                    lowp vec4 outputColor = texture2D(u_Texture, p);
                    gl_FragColor = outputColor;
                }


                ";

            vertexShader = LoadShader(GLES20.GlVertexShader, vertexShaderStr);
            // GlGetError returns and clears one pending GL error flag, and its value is discarded
            // here, so a later error check does not report that flag.
            GLES20.GlGetError();

            if(vertexShader == 0)
            {
                return 0;
            }

            fragmentShader = LoadShader(GLES20.GlFragmentShader, fragmentShaderStr);

            if(fragmentShader == 0)
            {
                GLES20.GlDeleteShader(vertexShader);
                return 0;
            }

            progHandle = GLES20.GlCreateProgram();

            if(progHandle == 0)
            {
                return 0;
            }

            GLES20.GlAttachShader(progHandle, vertexShader);
            GLES20.GlAttachShader(progHandle, fragmentShader);
            GLES20.GlLinkProgram(progHandle);
            GLES20.GlGetProgramiv(progHandle, GLES20.GlLinkStatus, linked, 0);

            if(linked[0] == 0)
            {
                Log.Error("ESShader", "Error linking program:");
                Log.Error("ESShader", GLES20.GlGetProgramInfoLog(progHandle));
                GLES20.GlDeleteProgram(progHandle);
                return 0;
            }

            // Free up no longer needed shader resources
            GLES20.GlDeleteShader(vertexShader);
            GLES20.GlDeleteShader(fragmentShader);

            return progHandle;
        }

        /// <summary>
        /// Builds the top-to-bottom counterpart of the horizontal mirror program. It uses the same
        /// vertex shader and the same uniforms, so BuildMirrorTextureHandle also works with it.
        /// </summary>
        public static int GetMirrorVerticalTextureProgramHandle()
        {
            int vertexShader;
            int fragmentShader;
            int progHandle;
            int[] linked = new int[1];

            string vertexShaderStr = 
            @" 
                attribute vec4 a_Position;
                attribute vec2 a_TexCoordinate;
 
                varying vec2 v_TexCoordinate;
 
                void main() {
                    v_TexCoordinate = a_TexCoordinate;
                    gl_Position = a_Position;
                }";

            // The same folding as the horizontal mirror, applied to y. With offset 0, y 0..0.5
            // samples 0.5..1.0, and y 1.0 down to 0.5 samples 0.5..1.0 again. Coordinates pushed
            // outside 0..1 by the offset are clamped to the edge texels when the texture came from
            // LoadTexture.
            string fragmentShaderStr = 
            @"
                varying highp vec2 v_TexCoordinate;
                
                uniform sampler2D u_Texture;
                uniform lowp float u_MirrorOffset;
                
                void main()
                {
                    mediump vec2 p = v_TexCoordinate;
                    
                    if (p.y > 0.5)
                    {
                        p.y =  1.5 - p.y - u_MirrorOffset;
                    }
                    else
                    {
                        p.y = p.y - u_MirrorOffset + 0.5;
                    }

                    lowp vec4 outputColor = texture2D(u_Texture, p);
                    gl_FragColor = outputColor;
                }


                ";

            vertexShader = LoadShader(GLES20.GlVertexShader, vertexShaderStr);
            GLES20.GlGetError();

            if(vertexShader == 0)
            {
                return 0;
            }

            fragmentShader = LoadShader(GLES20.GlFragmentShader, fragmentShaderStr);

            if(fragmentShader == 0)
            {
                GLES20.GlDeleteShader(vertexShader);
                return 0;
            }

            progHandle = GLES20.GlCreateProgram();

            if(progHandle == 0)
            {
                return 0;
            }

            GLES20.GlAttachShader(progHandle, vertexShader);
            GLES20.GlAttachShader(progHandle, fragmentShader);
            GLES20.GlLinkProgram(progHandle);
            GLES20.GlGetProgramiv(progHandle, GLES20.GlLinkStatus, linked, 0);

            if(linked[0] == 0)
            {
                Log.Error("ESShader", "Error linking program:");
                Log.Error("ESShader", GLES20.GlGetProgramInfoLog(progHandle));
                GLES20.GlDeleteProgram(progHandle);
                return 0;
            }

            // Free up no longer needed shader resources
            GLES20.GlDeleteShader(vertexShader);
            GLES20.GlDeleteShader(fragmentShader);

            return progHandle;
        }

        /// <summary>
        /// Builds a program that repeats one quarter-width strip of the texture four times across
        /// the output, each copy reversed relative to its neighbour.
        /// </summary>
        public static int GetMirrorConcertinaTextureProgramHandle()
        {
            int vertexShader;
            int fragmentShader;
            int progHandle;
            int[] linked = new int[1];

            string vertexShaderStr = 
                @" 
                attribute vec4 a_Position;
                attribute vec2 a_TexCoordinate;
 
                varying vec2 v_TexCoordinate;
 
                void main() {
                    v_TexCoordinate = a_TexCoordinate;
                    gl_Position = a_Position;
                }";

            // With offset 0, the four bands x 0..0.25, 0.25..0.5, 0.5..0.75 and 0.75..1 sample
            // 0.5..0.75, 0.75..0.5, 0.5..0.75 and 0.75..0.5 in turn. At each band boundary both
            // sides give the same coordinate, for example 0.75 at x 0.25, so the copies join
            // without a seam. A nonzero offset slides the sampled strip left by that amount.
            string fragmentShaderStr =
                @"
                varying highp vec2 v_TexCoordinate;

                uniform sampler2D u_Texture;
                uniform lowp float u_MirrorOffset;
                
                void main()
                {
                    mediump vec2 p = v_TexCoordinate;
                    
                    if (p.x > 0.75)
                    {
                        p.x =  1.5 - p.x - u_MirrorOffset;
                    }
                    else if (p.x > 0.5)
                    {
                        p.x = p.x - u_MirrorOffset;
                    }
                    else if (p.x > 0.25)
                    {
                        p.x =  1.5 - p.x - u_MirrorOffset - 0.5;
                    }
                    else
                    {
                        p.x = p.x - u_MirrorOffset + 0.5;
                    }        



                    lowp vec4 outputColor = texture2D(u_Texture, p);
                    gl_FragColor = outputColor;
                }


                ";

            vertexShader = LoadShader(GLES20.GlVertexShader, vertexShaderStr);
            GLES20.GlGetError();

            if(vertexShader == 0)
            {
                return 0;
            }

            fragmentShader = LoadShader(GLES20.GlFragmentShader, fragmentShaderStr);

            if(fragmentShader == 0)
            {
                GLES20.GlDeleteShader(vertexShader);
                return 0;
            }

            progHandle = GLES20.GlCreateProgram();

            if(progHandle == 0)
            {
                return 0;
            }

            GLES20.GlAttachShader(progHandle, vertexShader);
            GLES20.GlAttachShader(progHandle, fragmentShader);
            GLES20.GlLinkProgram(progHandle);
            GLES20.GlGetProgramiv(progHandle, GLES20.GlLinkStatus, linked, 0);

            if(linked[0] == 0)
            {
                Log.Error("ESShader", "Error linking program:");
                Log.Error("ESShader", GLES20.GlGetProgramInfoLog(progHandle));
                GLES20.GlDeleteProgram(progHandle);
                return 0;
            }

            // Free up no longer needed shader resources
            GLES20.GlDeleteShader(vertexShader);
            GLES20.GlDeleteShader(fragmentShader);

            return progHandle;
        }

        /// <summary>
        /// Builds a program that applies the horizontal and vertical mirrors at once, so each of
        /// the four quadrants shows the same source quadrant, flipped on whichever axes that
        /// quadrant needs.
        /// </summary>
        public static int GetMirrorCornerQuadTextureProgramHandle()
        {
            int vertexShader;
            int fragmentShader;
            int progHandle;
            int[] linked = new int[1];

            string vertexShaderStr = 
            @" 
                attribute vec4 a_Position;
                attribute vec2 a_TexCoordinate;
 
                varying vec2 v_TexCoordinate;
 
                void main() {
                    v_TexCoordinate = a_TexCoordinate;
                    gl_Position = a_Position;
                }";

            // Each axis uses the same mapping as the single-axis mirrors. With offset 0, every
            // quadrant samples coordinates 0.5..1.0 on both x and y: top right reverses both axes,
            // bottom left reverses neither, and the other two reverse one axis each. For example,
            // the fragment at (1.0, 0.0) samples (0.5, 0.5).
            string fragmentShaderStr = 
            @"
                varying highp vec2 v_TexCoordinate;
                
                uniform sampler2D u_Texture;
                uniform lowp float u_MirrorOffset;
                
                void main()
                {
                    mediump vec2 p = v_TexCoordinate;
                    
                    if(p.y > 0.5) //top
                    {
                        if (p.x > 0.5) //top right
                        {
                            p.x =  1.5 - p.x - u_MirrorOffset;
                            p.y =  1.5 - p.y - u_MirrorOffset;
                        }
                        else //top left
                        {
                            p.x =  0.5 + p.x - u_MirrorOffset;
                            p.y =  1.5 - p.y - u_MirrorOffset;
                        }
                    }
                    else //bottom
                    {
                        if (p.x > 0.5) //bottom right
                        {
                            p.x =  1.5 - p.x - u_MirrorOffset;
                            p.y =  0.5 + p.y - u_MirrorOffset;
                        }
                        else //bottom left
                        {
                           p.x =  0.5 - u_MirrorOffset + p.x;
                            p.y =  0.5 - u_MirrorOffset + p.y;
                        }
                    }
                    lowp vec4 outputColor = texture2D(u_Texture, p);
                    gl_FragColor = outputColor;
                }


                ";

            vertexShader = LoadShader(GLES20.GlVertexShader, vertexShaderStr);
            GLES20.GlGetError();

            if(vertexShader == 0)
            {
                return 0;
            }

            fragmentShader = LoadShader(GLES20.GlFragmentShader, fragmentShaderStr);

            if(fragmentShader == 0)
            {
                GLES20.GlDeleteShader(vertexShader);
                return 0;
            }

            progHandle = GLES20.GlCreateProgram();

            if(progHandle == 0)
            {
                return 0;
            }

            GLES20.GlAttachShader(progHandle, vertexShader);
            GLES20.GlAttachShader(progHandle, fragmentShader);
            GLES20.GlLinkProgram(progHandle);
            GLES20.GlGetProgramiv(progHandle, GLES20.GlLinkStatus, linked, 0);

            if(linked[0] == 0)
            {
                Log.Error("ESShader", "Error linking program:");
                Log.Error("ESShader", GLES20.GlGetProgramInfoLog(progHandle));
                GLES20.GlDeleteProgram(progHandle);
                return 0;
            }

            // Free up no longer needed shader resources
            GLES20.GlDeleteShader(vertexShader);
            GLES20.GlDeleteShader(fragmentShader);

            return progHandle;
        }

        /// <summary>
        /// Reads the locations for a program from GetBasicTextureProgramHandle. u_Texture is a
        /// uniform, so no attribute array is enabled for it.
        /// </summary>
        public static BasicGLTextureHandle BuildBasicTextureHandle(int program)
        {
            BasicGLTextureHandle handle = new BasicGLTextureHandle();
            handle.a_Position = GLES20.GlGetAttribLocation(program, "a_Position");
            handle.a_TexCoordinate = GLES20.GlGetAttribLocation(program, "a_TexCoordinate");
            handle.u_Texture = GLES20.GlGetUniformLocation(program, "u_Texture");

            GLES20.GlEnableVertexAttribArray(handle.a_Position);
            GLES20.GlEnableVertexAttribArray(handle.a_TexCoordinate);

            return handle;
        }

        /// <summary>
        /// Matches GetSurfaceTextureProgramHandle, which is the program here that declares
        /// u_Matrix. With the other texture programs that lookup returns -1.
        /// </summary>
        public static SurfaceGLTextureHandle BuildSurfaceViewTextureHandle(int program)
        {
            SurfaceGLTextureHandle handle = new SurfaceGLTextureHandle();
            handle.a_Position = GLES20.GlGetAttribLocation(program, "a_Position");
            handle.a_TexCoordinate = GLES20.GlGetAttribLocation(program, "a_TexCoordinate");
            handle.u_Matrix = GLES20.GlGetUniformLocation(program, "u_Matrix");
            handle.u_Texture = GLES20.GlGetUniformLocation(program, "u_Texture");

            GLES20.GlEnableVertexAttribArray(handle.a_Position);
            GLES20.GlEnableVertexAttribArray(handle.a_TexCoordinate);

            return handle;
        }

        /// <summary>
        /// Fits all four mirror builders, since they declare the same attribute and uniform names.
        /// The offset value itself must be set with GlUniform1f on u_MirrorOffset while the program
        /// is in use.
        /// </summary>
        public static MirrorTextureHandle BuildMirrorTextureHandle(int program)
        {
            MirrorTextureHandle handle = new MirrorTextureHandle();
            handle.a_Position = GLES20.GlGetAttribLocation(program, "a_Position");
            handle.a_TexCoordinate = GLES20.GlGetAttribLocation(program, "a_TexCoordinate");
            handle.u_Texture = GLES20.GlGetUniformLocation(program, "u_Texture");
            handle.u_MirrorOffset = GLES20.GlGetUniformLocation(program, "u_MirrorOffset");

            GLES20.GlEnableVertexAttribArray(handle.a_Position);
            GLES20.GlEnableVertexAttribArray(handle.a_TexCoordinate);

            return handle;
        }

        /// <summary>
        /// Compiles one shader stage, where type is GlVertexShader or GlFragmentShader, and returns
        /// its name. It returns 0 if GL cannot create the shader or if compilation fails, and every
        /// program builder here treats 0 as failure.
        /// </summary>
        public static int LoadShader(int type,string shaderSrc)
        { 
            int shader; 
            int[] compiled = new int[1];

            // Create the shader object
            shader = GLES20.GlCreateShader(type);

            // GlCreateShader returns 0, for example when type is not a valid shader stage, and
            // then there is nothing to compile or delete.
            if ( shader == 0 )
            {
                return 0;
            }

            // Load the shader source
            GLES20.GlShaderSource(shader, shaderSrc);

            // Compile the shader
            GLES20.GlCompileShader(shader);

            // Check the compile status
            GLES20.GlGetShaderiv (shader, GLES20.GlCompileStatus, compiled, 0);
            // A zero status means compilation failed; the info log holds the compiler's message,
            // and the shader is deleted so the failed object is not left behind.
            if ( compiled[0] == 0) 
            {
                Log.Error("ESShader", GLES20.GlGetShaderInfoLog(shader));
                GLES20.GlDeleteShader(shader);
                return 0;
            }
            // The caller owns this shader name and must delete it once it is attached and linked,
            // as the program builders do.
            return shader;
        }

        /// <summary>
        /// Builds a program that adjusts hue, saturation and brightness. It converts each texel to
        /// HSV, changes the HSV values, and converts them back. Pair it with BuildHSLTextureHandle.
        /// </summary>
        public static int GetHSLTextureProgramHandle()
        {
            int vertexShader;
            int fragmentShader;
            int progHandle;
            int[] linked = new int[1];

            string vertexShaderStr = 
            @" 
                attribute vec4 a_Position;
                attribute vec2 a_TexCoordinate;
 
                varying vec2 v_TexCoordinate;
 
                void main() {
                    v_TexCoordinate = a_TexCoordinate;

                    gl_Position = a_Position;
                }";

            // u_HueSaturationBrigtness.x is a hue shift in degrees, divided by 360 and wrapped
            // with mod. For example, a hue of 0.9 plus 72 degrees (0.2) becomes 1.1, which wraps
            // to 0.1. The y and z components multiply saturation and value, and the results are
            // clamped to 0..1, so (0, 1, 1) leaves colours unchanged and a y of 0 gives grey. Pure
            // red (1,0,0) shifted by 120 comes out green (0,1,0). The 1.0e-10 term keeps the
            // divisions finite for black and grey, and the texel's alpha passes through unchanged.
            string fragmentShaderStr =
                @"precision mediump float;

varying vec2 v_TexCoordinate;

uniform sampler2D u_Texture;
uniform vec3 u_HueSaturationBrigtness;

vec3 rgb2hsv(vec3 c)
{
    vec4 K = vec4(0.0, -1.0 / 3.0, 2.0 / 3.0, -1.0);
    vec4 p = mix(vec4(c.bg, K.wz), vec4(c.gb, K.xy), step(c.b, c.g));
    vec4 q = mix(vec4(p.xyw, c.r), vec4(c.r, p.yzx), step(p.x, c.r));

    float d = q.x - min(q.w, q.y);
    float e = 1.0e-10;
    return vec3(abs(q.z + (q.w - q.y) / (6.0 * d + e)), d / (q.x + e), q.x);
}

vec3 hsv2rgb(vec3 c)
{
    vec4 K = vec4(1.0, 2.0 / 3.0, 1.0 / 3.0, 3.0);
    vec3 p = abs(fract(c.xxx + K.xyz) * 6.0 - K.www);
    return c.z * mix(K.xxx, clamp(p - K.xxx, 0.0, 1.0), c.y);
}


void main() {
    vec4 textureColor = texture2D(u_Texture, v_TexCoordinate);
    vec3 fragRGB = textureColor.rgb;
    vec3 fragHSV = rgb2hsv(fragRGB).xyz;
    fragHSV.x += u_HueSaturationBrigtness.x / 360.0;
    fragHSV.yz *= u_HueSaturationBrigtness.yz;
    fragHSV.x = mod(fragHSV.x, 1.0);
    fragHSV.yz = clamp(fragHSV.yz, 0.0, 1.0);
    fragRGB = hsv2rgb(fragHSV);
    gl_FragColor = vec4(hsv2rgb(fragHSV), textureColor.w);
}";

            vertexShader = LoadShader(GLES20.GlVertexShader, vertexShaderStr);

            if(vertexShader == 0)
            {
                return 0;
            }

            fragmentShader = LoadShader(GLES20.GlFragmentShader, fragmentShaderStr);

            if(fragmentShader == 0)
            {
                GLES20.GlDeleteShader(vertexShader);
                return 0;
            }

            progHandle = GLES20.GlCreateProgram();

            if(progHandle == 0)
            {
                return 0;
            }

            GLES20.GlAttachShader(progHandle, vertexShader);
            GLES20.GlAttachShader(progHandle, fragmentShader);
            GLES20.GlLinkProgram(progHandle);
            GLES20.GlGetProgramiv(progHandle, GLES20.GlLinkStatus, linked, 0);

            if(linked[0] == 0)
            {
                Log.Error("ESShader", "Error linking program:");
                Log.Error("ESShader", GLES20.GlGetProgramInfoLog(progHandle));
                GLES20.GlDeleteProgram(progHandle);
                return 0;
            }

            // Free up no longer needed shader resources
            GLES20.GlDeleteShader(vertexShader);
            GLES20.GlDeleteShader(fragmentShader);

            return progHandle;
        }

        /// <summary>
        /// The uniform name must match the shader's own spelling, u_HueSaturationBrigtness,
        /// exactly; any other spelling makes GlGetUniformLocation return -1, and GL then ignores
        /// writes to it.
        /// </summary>
        public static HSLTextureHandle BuildHSLTextureHandle(int program)
        {
            HSLTextureHandle handle = new HSLTextureHandle();
            handle.a_Position = GLES20.GlGetAttribLocation(program, "a_Position");
            handle.a_TexCoordinate = GLES20.GlGetAttribLocation(program, "a_TexCoordinate");
            handle.u_Texture = GLES20.GlGetUniformLocation(program, "u_Texture");
            handle.u_HueSaturationBrigtness = GLES20.GlGetUniformLocation(program, "u_HueSaturationBrigtness");

            GLES20.GlEnableVertexAttribArray(handle.a_Position);
            GLES20.GlEnableVertexAttribArray(handle.a_TexCoordinate);

            return handle;
        }

        /// <summary>
        /// Copies the floats into a direct buffer of 4 bytes per float, in the device's native byte
        /// order, so GL reads the values correctly. For example, 12 floats take 48 bytes.
        /// </summary>
        public static FloatBuffer BuildFloatBuffer(float[] array)
        {
            FloatBuffer buffer = ByteBuffer.AllocateDirect(array.Length * 4).Order(ByteOrder.NativeOrder()).AsFloatBuffer();
            // Put leaves the position at the end of the data, so it is rewound to 0; a pointer
            // call reads from the current position and would otherwise start past the data.
            buffer.Put(array).Position(0);
            return buffer;
        }

        /// <summary>
        /// Same as BuildFloatBuffer, but one byte per element with no view conversion; an empty
        /// array gives a zero-capacity buffer.
        /// </summary>
        public static ByteBuffer BuildByteBuffer(byte[] array)
        {
            ByteBuffer buffer = ByteBuffer.AllocateDirect(array.Length).Order(ByteOrder.NativeOrder());
            buffer.Put(array).Position(0);
            return buffer;
        }

        /// <summary>
        /// Uses 2 bytes per short, for example 6 indices take 12 bytes, and is suitable for
        /// GlDrawElements with unsigned-short indices.
        /// </summary>
        public static ShortBuffer BuildShortBuffer(short[] array)
        {
            ShortBuffer buffer = ByteBuffer.AllocateDirect(array.Length * 2).Order(ByteOrder.NativeOrder()).AsShortBuffer();
            buffer.Put(array).Position(0);
            return buffer;
        }

        public static void SendBufferData(int a, int b, ByteBuffer buffer)
        {
        }

        /// <summary>
        /// Decodes the stream with BitmapFactory and uploads the result through
        /// LoadTexture(Bitmap), which also recycles the decoded bitmap.
        /// </summary>
        public static int LoadTexture(Stream inputStream)
        {
            Bitmap bitmap = BitmapFactory.DecodeStream(inputStream);
            return LoadTexture(bitmap);
        }

        /// <summary>
        /// Uploads a bitmap into a new 2D texture and returns its texture name. The bitmap is
        /// recycled and disposed, so the caller cannot use it afterwards.
        /// </summary>
        public static int LoadTexture(Bitmap bitmap)
        { 
            int[] textures = new int[1];

            // GlGenTextures writes one new texture name into textures[0]. Binding it makes the
            // following upload and parameter calls act on that texture, and it stays bound to
            // GlTexture2d on the active unit after the method returns.
            GLES20.GlGenTextures(1, textures, 0);
            GLES20.GlBindTexture(GLES20.GlTexture2d, textures[0]);
            // GLUtils picks the internal format and type from the bitmap itself and fills mip
            // level 0 only.
            GLUtils.TexImage2D(GLES20.GlTexture2d, 0, bitmap, 0);
            // Linear minification without mipmaps is needed because only level 0 exists; the
            // default minification filter uses mipmaps and would make the texture incomplete.
            GLES20.GlTexParameteri(GLES20.GlTexture2d, GLES20.GlTextureMinFilter, GLES20.GlLinear);
            GLES20.GlTexParameteri(GLES20.GlTexture2d, GLES20.GlTextureMagFilter, GLES20.GlLinear);
            // Clamping to edge on both axes lets non-power-of-two bitmaps work in GLES 2.0, and it
            // makes the mirror shaders' out-of-range coordinates repeat the border texels.
            GLES20.GlTexParameteri(GLES20.GlTexture2d, GLES20.GlTextureWrapS, GLES20.GlClampToEdge);
            GLES20.GlTexParameteri(GLES20.GlTexture2d, GLES20.GlTextureWrapT, GLES20.GlClampToEdge);

            // GL holds its own copy after TexImage2D, so the bitmap's pixel memory is released at
            // once rather than waiting for garbage collection.
            bitmap.Recycle();
            bitmap.Dispose();
            bitmap = null;

            return textures[0];
        }

        /// <summary>
        /// Builds a linear-burn program that combines two textures with separate texture
        /// coordinates. Unlike the other builders, its attribute and uniform names follow a
        /// different scheme, so only BuildLinearBurnHandle fits it.
        /// </summary>
        public static int GetLinearBurnProgramHandle()
        {
            int vertexShader;
            int fragmentShader;
            int progHandle;
            int[] linked = new int[1];

            // The coordinate attributes are declared as vec4 but only .xy is used, so a buffer
            // that supplies two components per vertex is enough; GL fills the missing z and w with
            // defaults.
            string vertexShaderStr = 
            @"
attribute vec4 position;
attribute vec4 inputTextureCoordinate;
attribute vec4 inputTextureCoordinate2;

varying vec2 textureCoordinate;
varying vec2 textureCoordinate2;

void main()
{
    gl_Position = position;
    textureCoordinate = inputTextureCoordinate.xy;
    textureCoordinate2 = inputTextureCoordinate2.xy;
}";

            // Each colour channel becomes first + second - 1, clamped to 0..1. For example, 0.7
            // and 0.6 give 0.3, while 0.3 and 0.4 give -0.3, which clamps to 0. Alpha is taken
            // from the first texture alone.
            string fragmentShaderStr = 
            @"precision highp float;

varying vec2 textureCoordinate;
varying vec2 textureCoordinate2;
 
 uniform sampler2D inputImageTexture;
 uniform sampler2D inputImageTexture2;
 
 void main()
 {
     vec4 textureColor = texture2D(inputImageTexture, textureCoordinate);
     vec4 textureColor2 = texture2D(inputImageTexture2, textureCoordinate2);
     
     gl_FragColor = vec4(clamp(textureColor.rgb + textureColor2.rgb - vec3(1.0), vec3(0.0), vec3(1.0)), textureColor.a);
 }";

            vertexShader = LoadShader(GLES20.GlVertexShader, vertexShaderStr);

            if(vertexShader == 0)
            {
                return 0;
            }

            fragmentShader = LoadShader(GLES20.GlFragmentShader, fragmentShaderStr);

            if(fragmentShader == 0)
            {
                GLES20.GlDeleteShader(vertexShader);
                return 0;
            }

            progHandle = GLES20.GlCreateProgram();

            if(progHandle == 0)
            {
                return 0;
            }

            GLES20.GlAttachShader(progHandle, vertexShader);
            GLES20.GlAttachShader(progHandle, fragmentShader);
            GLES20.GlLinkProgram(progHandle);
            GLES20.GlGetProgramiv(progHandle, GLES20.GlLinkStatus, linked, 0);

            if(linked[0] == 0)
            {
                Log.Error("ESShader", "Error linking program:");
                Log.Error("ESShader", GLES20.GlGetProgramInfoLog(progHandle));
                GLES20.GlDeleteProgram(progHandle);
                return 0;
            }

            // Free up no longer needed shader resources
            GLES20.GlDeleteShader(vertexShader);
            GLES20.GlDeleteShader(fragmentShader);

            return progHandle;
        }

        /// <summary>
        /// Enables three attribute arrays: the position plus one coordinate array per texture. Both
        /// sampler uniforms start at unit 0, so inputImageTexture2 must be set to another unit to
        /// read a second texture.
        /// </summary>
        public static LinearBurnHandle BuildLinearBurnHandle(int program)
        {
            LinearBurnHandle handle = new LinearBurnHandle();
            handle.position = GLES20.GlGetAttribLocation(program, "position");
            handle.inputTextureCoordinate = GLES20.GlGetAttribLocation(program, "inputTextureCoordinate");
            handle.inputTextureCoordinate2 = GLES20.GlGetAttribLocation(program, "inputTextureCoordinate2");
            handle.inputImageTexture = GLES20.GlGetUniformLocation(program, "inputImageTexture");
            handle.inputImageTexture2 = GLES20.GlGetUniformLocation(program, "inputImageTexture2");

            GLES20.GlEnableVertexAttribArray(handle.position);
            GLES20.GlEnableVertexAttribArray(handle.inputTextureCoordinate);
            GLES20.GlEnableVertexAttribArray(handle.inputTextureCoordinate2);

            return handle;
        }

        /// <summary>
        /// Builds a two-texture blend program. All blend modes share one vertex shader and the same
        /// names, and overlayType chooses the fragment shader. u_TexCoordinate1 is the base image
        /// and u_TexCoordinate2 is the layer over it, each sampled with its own coordinate
        /// attribute.
        /// </summary>
        public static int GetOverlayTextureProgramHandle(OverlayType overlayType)
        {
            int vertexShader;
            int fragmentShader;
            int progHandle;
            int[] linked = new int[1];

            string vertexShaderStr = 
            @"
attribute vec4 a_Position;
attribute vec4 a_TexCoordinate1;
attribute vec4 a_TexCoordinate2;

varying vec2 v_TexCoordinate1;
varying vec2 v_TexCoordinate2;

void main()
{
    gl_Position = a_Position;
    v_TexCoordinate1 = a_TexCoordinate1.xy;
    v_TexCoordinate2 = a_TexCoordinate2.xy;
}
";

            string fragmentShaderStr = string.Empty;

            // Each branch assigns a complete fragment shader source; the compile and link steps
            // after the chain are the same for all modes.
            if(overlayType == OverlayType.Lighten)
            {
                // Takes the larger of the two texels in each channel, alpha included. For example,
                // 0.2 and 0.7 give 0.7.
                fragmentShaderStr=
            @"
varying highp vec2 v_TexCoordinate1;
varying highp vec2 v_TexCoordinate2;

uniform sampler2D u_TexCoordinate1;
uniform sampler2D u_TexCoordinate2;

void main()
{
    lowp vec4 textureColor1 = texture2D(u_TexCoordinate1, v_TexCoordinate1);
    lowp vec4 textureColor2 = texture2D(u_TexCoordinate2, v_TexCoordinate2);

    gl_FragColor = max(textureColor1, textureColor2);
}";
            }
            else if(overlayType == OverlayType.Darken)
            {
                // For two opaque texels the extra terms vanish and the result is the smaller
                // channel, for example base 0.6 and overlay 0.3 give 0.3. The output alpha is
                // always 1.
                fragmentShaderStr=
            @"
varying highp vec2 v_TexCoordinate1;
varying highp vec2 v_TexCoordinate2;

uniform sampler2D u_TexCoordinate1;
uniform sampler2D u_TexCoordinate2;

void main()
{
    lowp vec4 base = texture2D(u_TexCoordinate1, v_TexCoordinate1);
    lowp vec4 overlayer = texture2D(u_TexCoordinate2, v_TexCoordinate2);
    
    gl_FragColor = vec4(min(overlayer.rgb * base.a, base.rgb * overlayer.a) + overlayer.rgb * (1.0 - base.a) + base.rgb * (1.0 - overlayer.a), 1.0);
}


                ";
            }
            else if(overlayType == OverlayType.Softlight)
            {
                // When both texels are opaque, each channel is base * (base + 2 * overlay * (1 -
                // base)). For example, 0.5 and 0.5 give 0.5 * (0.5 + 0.5) = 0.5. The step term
                // makes the divisor 1 when base.a is 0.
                fragmentShaderStr=
            @"
varying highp vec2 v_TexCoordinate1;
varying highp vec2 v_TexCoordinate2;

uniform sampler2D u_TexCoordinate1;
uniform sampler2D u_TexCoordinate2;

void main()
{
    mediump vec4 base = texture2D(u_TexCoordinate1, v_TexCoordinate1);
    mediump vec4 overlay = texture2D(u_TexCoordinate2, v_TexCoordinate2);
     
    lowp float alphaDivisor = base.a + step(base.a, 0.0); // Protect against a divide-by-zero blacking out things in the output
    gl_FragColor = base * (overlay.a * (base / alphaDivisor) + (2.0 * overlay * (1.0 - (base / alphaDivisor)))) + overlay * (1.0 - base.a) + base * (1.0 - overlay.a);
}";

            }
            else if(overlayType == OverlayType.Multiply)
            {
                // For two opaque texels the result is overlay * base, for example 0.5 and 0.8 give
                // 0.4. The alpha channel becomes oa + ba - oa * ba.
                fragmentShaderStr=
            @"
varying highp vec2 v_TexCoordinate1;
varying highp vec2 v_TexCoordinate2;

uniform sampler2D u_TexCoordinate1;
uniform sampler2D u_TexCoordinate2;

void main()
{
    mediump vec4 base = texture2D(u_TexCoordinate1, v_TexCoordinate1);
    mediump vec4 overlay = texture2D(u_TexCoordinate2, v_TexCoordinate2);
          
    gl_FragColor = overlay * base + overlay * (1.0 - base.a) + base * (1.0 - overlay.a);
}";
            }
            else if(overlayType == OverlayType.Screen)
            {
                // Each channel, alpha included, is 1 - (1 - a) * (1 - b), so the result is never
                // darker than either input. For example, 0.5 and 0.5 give 0.75.
                fragmentShaderStr =
            @"
varying highp vec2 v_TexCoordinate1;
varying highp vec2 v_TexCoordinate2;

uniform sampler2D u_TexCoordinate1;
uniform sampler2D u_TexCoordinate2;

void main()
{
    mediump vec4 textureColor = texture2D(u_TexCoordinate1, v_TexCoordinate1);
    mediump vec4 textureColor2 = texture2D(u_TexCoordinate2, v_TexCoordinate2);
    mediump vec4 whiteColor = vec4(1.0);
    gl_FragColor = whiteColor - ((whiteColor - textureColor2) * (whiteColor - textureColor));
}";

            }
            else if(overlayType == OverlayType.Overlay)
            {
                // Each colour channel picks its formula by comparing twice the base channel with
                // base alpha. With opaque texels and an overlay of 0.5, a base of 0.3 takes the
                // first formula (0.6 < 1) and gives 2 * 0.5 * 0.3 = 0.3. A base of 0.8 takes the
                // second and gives 1 - 2 * 0.2 * 0.5 = 0.8. The output alpha is 1.
                fragmentShaderStr = 
            @"
varying highp vec2 v_TexCoordinate1;
varying highp vec2 v_TexCoordinate2;

uniform sampler2D u_TexCoordinate1;
uniform sampler2D u_TexCoordinate2;

void main()
{
    mediump vec4 base = texture2D(u_TexCoordinate1, v_TexCoordinate1);
    mediump vec4 overlay = texture2D(u_TexCoordinate2, v_TexCoordinate2);
    
    mediump float ra;
    if (2.0 * base.r < base.a) {
        ra = 2.0 * overlay.r * base.r + overlay.r * (1.0 - base.a) + base.r * (1.0 - overlay.a);
    } else {
        ra = overlay.a * base.a - 2.0 * (base.a - base.r) * (overlay.a - overlay.r) + overlay.r * (1.0 - base.a) + base.r * (1.0 - overlay.a);
    }
    
    mediump float ga;
    if (2.0 * base.g < base.a) {
        ga = 2.0 * overlay.g * base.g + overlay.g * (1.0 - base.a) + base.g * (1.0 - overlay.a);
    } else {
        ga = overlay.a * base.a - 2.0 * (base.a - base.g) * (overlay.a - overlay.g) + overlay.g * (1.0 - base.a) + base.g * (1.0 - overlay.a);
    }
    
    mediump float ba;
    if (2.0 * base.b < base.a) {
        ba = 2.0 * overlay.b * base.b + overlay.b * (1.0 - base.a) + base.b * (1.0 - overlay.a);
    } else {
        ba = overlay.a * base.a - 2.0 * (base.a - base.b) * (overlay.a - overlay.b) + overlay.b * (1.0 - base.a) + base.b * (1.0 - overlay.a);
    }
    
    gl_FragColor = vec4(ra, ga, ba, 1.0);
}";
            }
            else if(overlayType == OverlayType.Alpha)
            {
                // Mixes the second texture over the first by its own alpha scaled by u_Alpha,
                // keeping the first texture's alpha. For example, an opaque overlay with u_Alpha
                // 0.5 lands halfway between the two colours. This is the mode here that declares
                // u_Alpha.
                fragmentShaderStr =
            @"
varying highp vec2 v_TexCoordinate1;
varying highp vec2 v_TexCoordinate2;

uniform sampler2D u_TexCoordinate1;
uniform sampler2D u_TexCoordinate2;
uniform lowp float u_Alpha;

void main()
{
    lowp vec4 textureColor1 = texture2D(u_TexCoordinate1, v_TexCoordinate1);
    lowp vec4 textureColor2 = texture2D(u_TexCoordinate2, v_TexCoordinate2);

    gl_FragColor = vec4(mix(textureColor1.rgb, textureColor2.rgb, textureColor2.a * u_Alpha), textureColor1.a);
}";
            }

            vertexShader = LoadShader(GLES20.GlVertexShader, vertexShaderStr);
            // Reads and discards one pending GL error flag, as in the mirror builders, so an
            // earlier or compile-time error is not reported by a later check.
            GLES20.GlGetError();

            if(vertexShader == 0)
            {
                return 0;
            }

            fragmentShader = LoadShader(GLES20.GlFragmentShader, fragmentShaderStr);

            if(fragmentShader == 0)
            {
                GLES20.GlDeleteShader(vertexShader);
                return 0;
            }

            progHandle = GLES20.GlCreateProgram();

            if(progHandle == 0)
            {
                return 0;
            }

            GLES20.GlAttachShader(progHandle, vertexShader);
            GLES20.GlAttachShader(progHandle, fragmentShader);
            GLES20.GlLinkProgram(progHandle);
            GLES20.GlGetProgramiv(progHandle, GLES20.GlLinkStatus, linked, 0);

            if(linked[0] == 0)
            {
                Log.Error("ESShader", "Error linking program:");
                Log.Error("ESShader", GLES20.GlGetProgramInfoLog(progHandle));
                GLES20.GlDeleteProgram(progHandle);
                return 0;
            }

            // Free up no longer needed shader resources
            GLES20.GlDeleteShader(vertexShader);
            GLES20.GlDeleteShader(fragmentShader);

            return progHandle;
        }

        /// <summary>
        /// Looks up only the base layer's names, a_TexCoordinate1 and u_TexCoordinate1, and stores
        /// them in a BasicGLTextureHandle. Only the position and first coordinate arrays are
        /// enabled.
        /// </summary>
        public static BasicGLTextureHandle BuildOverlayTextureHandle(int program)
        {
            BasicGLTextureHandle handle = new BasicGLTextureHandle();
            handle.a_Position = GLES20.GlGetAttribLocation(program, "a_Position");
            handle.a_TexCoordinate = GLES20.GlGetAttribLocation(program, "a_TexCoordinate1");
            handle.u_Texture = GLES20.GlGetUniformLocation(program, "u_TexCoordinate1");

            GLES20.GlEnableVertexAttribArray(handle.a_Position);
            GLES20.GlEnableVertexAttribArray(handle.a_TexCoordinate);

            return handle;
        }

        /// <summary>
        /// Fits every overlay program, because all of them declare both coordinate attributes and
        /// both samplers. The two samplers default to unit 0, so u_Texture2 must be pointed at
        /// another unit for the layer to differ from the base.
        /// </summary>
        public static BlendGLTextureHandle BuildBlendTextureHandle(int program)
        {
            BlendGLTextureHandle handle = new BlendGLTextureHandle();
            handle.a_Position = GLES20.GlGetAttribLocation(program, "a_Position");
            handle.a_TexCoordinate1 = GLES20.GlGetAttribLocation(program, "a_TexCoordinate1");
            handle.a_TexCoordinate2 = GLES20.GlGetAttribLocation(program, "a_TexCoordinate2");
            handle.u_Texture1 = GLES20.GlGetUniformLocation(program, "u_TexCoordinate1");
            handle.u_Texture2 = GLES20.GlGetUniformLocation(program, "u_TexCoordinate2");

            GLES20.GlEnableVertexAttribArray(handle.a_Position);
            GLES20.GlEnableVertexAttribArray(handle.a_TexCoordinate1);
            GLES20.GlEnableVertexAttribArray(handle.a_TexCoordinate2);

            return handle;
        }

        /// <summary>
        /// Adds the u_Alpha location to the blend handle. It matches the program built with
        /// OverlayType.Alpha; for the other modes the u_Alpha lookup returns -1.
        /// </summary>
        public static AlphaBlendGLTextureHandle BuildAlphaBlendTextureHandle(int program)
        {
            AlphaBlendGLTextureHandle handle = new AlphaBlendGLTextureHandle();
            handle.a_Position = GLES20.GlGetAttribLocation(program, "a_Position");
            handle.a_TexCoordinate1 = GLES20.GlGetAttribLocation(program, "a_TexCoordinate1");
            handle.a_TexCoordinate2 = GLES20.GlGetAttribLocation(program, "a_TexCoordinate2");
            handle.u_Texture1 = GLES20.GlGetUniformLocation(program, "u_TexCoordinate1");
            handle.u_Texture2 = GLES20.GlGetUniformLocation(program, "u_TexCoordinate2");
            handle.u_Alpha = GLES20.GlGetUniformLocation(program, "u_Alpha");

            GLES20.GlEnableVertexAttribArray(handle.a_Position);
            GLES20.GlEnableVertexAttribArray(handle.a_TexCoordinate1);
            GLES20.GlEnableVertexAttribArray(handle.a_TexCoordinate2);

            return handle;
        }

        /// <summary>
        /// Builds the program that draws an external OES texture, such as frames delivered through
        /// a SurfaceTexture. Pair it with BuildSurfaceViewTextureHandle.
        /// </summary>
        public static int GetSurfaceTextureProgramHandle()
        {
            int vertexShader;
            int fragmentShader;
            int progHandle;
            int[] linked = new int[1];

            // u_Matrix transforms the vertex position before output; the texture coordinates pass
            // through untouched.
            string vertexShaderStr = 
            @" 
                uniform mat4 u_Matrix;
                attribute vec4 a_Position;
                attribute vec2 a_TexCoordinate;
 
                varying vec2 v_TexCoordinate;
 
                void main() {
                    v_TexCoordinate = a_TexCoordinate;    
                    gl_Position = u_Matrix * a_Position;
                }";

            // samplerExternalOES exists only with the GL_OES_EGL_image_external extension enabled
            // by this directive. The texture it reads must be bound to the external-OES target
            // rather than GlTexture2d.
            string fragmentShaderStr = 
            @"
                #extension GL_OES_EGL_image_external : require
                precision mediump float;
 
                uniform samplerExternalOES u_Texture;
                varying vec2 v_TexCoordinate;
 
                void main() {
                    gl_FragColor = texture2D(u_Texture, v_TexCoordinate);
                }";

            vertexShader = LoadShader(GLES20.GlVertexShader, vertexShaderStr);

            if(vertexShader == 0)
            {
                return 0;
            }

            fragmentShader = LoadShader(GLES20.GlFragmentShader, fragmentShaderStr);

            if(fragmentShader == 0)
            {
                GLES20.GlDeleteShader(vertexShader);
                return 0;
            }

            progHandle = GLES20.GlCreateProgram();

            if(progHandle == 0)
            {
                return 0;
            }

            GLES20.GlAttachShader(progHandle, vertexShader);
            GLES20.GlAttachShader(progHandle, fragmentShader);
            GLES20.GlLinkProgram(progHandle);
            GLES20.GlGetProgramiv(progHandle, GLES20.GlLinkStatus, linked, 0);

            if(linked[0] == 0)
            {
                Log.Error("ESShader", "Error linking program:");
                Log.Error("ESShader", GLES20.GlGetProgramInfoLog(progHandle));
                GLES20.GlDeleteProgram(progHandle);
                return 0;
            }

            // Free up no longer needed shader resources
            GLES20.GlDeleteShader(vertexShader);
            GLES20.GlDeleteShader(fragmentShader);

            return progHandle;
        }
    }
}
