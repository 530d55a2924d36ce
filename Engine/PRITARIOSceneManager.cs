/*
 * Owns the object list and a physics manager. Each Update updates every object in insertion order,
 * collects those whose flags carry the physics bit and hands only those to the physics step, so
 * physics sees positions after the animators have run. Draw calls Draw on visible objects in the
 * same order. The content manager and sprite batch are checked for null and then only stored.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PRITARIO
{
    public class PRITARIOSceneManager
    {
        private List<PRITARIOObject> m_objectList;
        private PRITARIOPhysicsManager m_physicsManager;
        private ContentManager m_contentManager;
        private SpriteBatch m_spriteBatch;

        public PRITARIOPhysicsManager PhysicsManager
        {
            get
            {
                return m_physicsManager;
            }
        }

        public PRITARIOSceneManager(ContentManager content, SpriteBatch spriteBatch)
        {
            m_contentManager = content;
            m_spriteBatch = spriteBatch;

            if (m_contentManager == null)
                throw new Exception("Error: content manager is null");

            if (m_spriteBatch == null)
                throw new Exception("Error: sprite batch is null");

            m_objectList = new List<PRITARIOObject>();
            m_physicsManager = new PRITARIOPhysicsManager();
        }

        public void Add(PRITARIOObject obj)
        {
            // Add and Remove must not be called from inside an object's Update or Draw, because
            // List enumeration throws once the list changes.
            m_objectList.Add(obj);
        }

        public bool Remove(PRITARIOObject obj)
        {
           return m_objectList.Remove(obj);
        }

        public void Update(GameTime gameTime)
        {
            // Rebuilt every update, so objects gaining or losing the physics flag join or leave
            // the physics step straight away.
            List<PRITARIOObject> physicsObjects = new List<PRITARIOObject>();

            foreach(PRITARIOObject obj in m_objectList)
            {
                obj.Update(gameTime);

                if ((obj.m_flags & (uint)PRITARIOObject.BaseFlags.eHAS_PHYSICS) != 0)
                {
                    physicsObjects.Add(obj);
                }
            }

            m_physicsManager.Update(gameTime, ref physicsObjects);
        }

        public void Draw()
        {
            foreach (PRITARIOObject obj in m_objectList)
            {
                if (obj.IsVisible)
                    obj.Draw();
            }
        }

    }
}
