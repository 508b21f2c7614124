/*
 * Holds every animation attached to one target element and applies them together on each pass.
 * Before a pass it saves the target's transform matrix the first time, and restores it on later
 * passes, so transform animations always start from the original geometry. For a grouped compound
 * control it does the same for each child Path and compound child. InitializeAnimations must run
 * after all AddAnimation calls, because it sorts the list and picks the fill and touch animations
 * from it as it stands then. Tag-value validity and IsWireFramedByGroup decide which animations
 * actually run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ObraTra.Client.Framework
{
    /// <summary>
    /// Coordinates between different animation on a same target control.
    /// </summary>
    public class AnimateCoordinator
    {
        /// <summary>
        /// Contains list of animations attached to the target control.
        /// </summary>
        private List<IAnimate> m_Animations;

        /// <summary>
        /// Original matrices of a grouped target's child Paths and non-group compound children,
        /// keyed by element. The dictionary is created only when the target is a group, so it stays
        /// null for any other target.
        /// </summary>
        private Dictionary<UIElement, Matrix> m_MatrixForChildren;

        /// <summary>
        /// False until SaveTargetState runs; the first ApplyAnimations call saves state and every
        /// later call restores it instead.
        /// </summary>
        private bool m_TargetStateSaved = false;

        /// <summary>
        /// The target element passed to the constructor; it is never reassigned.
        /// </summary>
        private FrameworkElement m_FwElement;

        /// <summary>
        /// Transform animation flag.
        /// </summary>
        private bool m_HasTransformAnimation = false;

        /// <summary>
        /// Original target matrix.
        /// </summary>
        private Matrix m_TargetMatrix;

        /// <summary>
        /// Animation representing the fill.
        /// </summary>
        private IAnimate m_FillAnimation;

        /// <summary>
        /// Animation representing the Touch.
        /// </summary>
        private IAnimate m_TouchAnimation;

        /// <summary>
        /// When true, fill and touch animations are not applied (fill is reset instead), and a
        /// visibility animation only shows the object.
        /// </summary>
        public Boolean IsWireFramedByGroup { get; set; }

        /// <summary>
        /// Constructs the instance of AnimateCoordinator.
        /// </summary>
        /// <param name="fwElement"></param>   
        public AnimateCoordinator(FrameworkElement fwElement)
        {
            m_FwElement = fwElement;
            m_Animations = new List<IAnimate>();
        }

        /// <summary>
        /// Reset Original Transfer matrix to the Animation Object
        /// </summary>
        private void ResetOriginalMatrix()
        {
            // Null means the target is not a group, so there are no child matrices to restore.
            if (m_MatrixForChildren != null)
            {
                // reset tag - because the matrix is shared across shapes in a grouped widget  
                m_FwElement.Tag = null;

                // Paths get the saved matrix written back to their geometry's MatrixTransform;
                // other elements get it written to the first child of their RenderTransform
                // TransformGroup. The clip is cleared on every key.
                foreach (var data in m_MatrixForChildren)
                {
                    Path animationPath = data.Key as Path;
                    if (animationPath != null)
                    {
                        // SaveOriginalMatrix attaches a MatrixTransform to each Path it records,
                        // so this cast expects one to be present.
                        MatrixTransform mt = animationPath.Data.Transform as MatrixTransform;
                        mt.Matrix = data.Value;
                    }
                    else
                    {
                        FrameworkElement ramlCompontent = data.Key as FrameworkElement;
                        if (ramlCompontent != null)
                        {
                            TransformGroup transformGroup = ramlCompontent.GetValue(FrameworkElement.RenderTransformProperty) as TransformGroup;
                            if (transformGroup != null)
                            {
                                // Only the first child of the TransformGroup is treated as the
                                // matrix holder, the same one SaveOriginalMatrix read from.
                                MatrixTransform matrixTransform = transformGroup.Children[0] as MatrixTransform;
                                if (matrixTransform != null)
                                {                                    
                                    matrixTransform.Matrix = data.Value;                                    
                                }
                            }
                        }
                    } 

                    //Clean Geometry on Animated Object
                    data.Key.Clip = null;
                }
            }
        }

        /// <summary>
        /// Save Original Transform Matrix on the  Target Object.
        /// </summary>
        /// <param name="control">Target Control Object</param>
        private void SaveOriginalMatrix(ICompoundControl control)
        {
           // Children that are already keys in the display's AnimateCoordinators are skipped. If
           // no display is found, nothing is recorded at all.
           var display = DisplayManager.Current.GetDisplayByChild(m_FwElement);

           foreach (UIElement item in control.Children)
           {
               ICompoundControl template = item as ICompoundControl;
               if (template != null)
               {
                   // Nested groups are walked recursively, so matrices from every depth land in
                   // the same flat dictionary.
                   if (template.IsGroup)
                   {
                       if (display != null)
                       {
                           FrameworkElement ramlItem = item as FrameworkElement;
                           if (!display.AnimateCoordinators.ContainsKey(ramlItem))
                           {
                               SaveOriginalMatrix(template);
                           }
                       }
                   }
                   else if (display != null)
                   {
                       FrameworkElement ramlItem = item as FrameworkElement;
                       if (!display.AnimateCoordinators.ContainsKey(ramlItem))
                       {
                           TransformGroup transformGroup = ramlItem.GetValue(FrameworkElement.RenderTransformProperty) as TransformGroup;
                           if (transformGroup != null)
                           {
                               MatrixTransform matrixTransform = transformGroup.Children[0] as MatrixTransform;
                               if (matrixTransform != null)
                               {
                                   // Dictionary.Add throws if the same element is recorded twice.
                                   m_MatrixForChildren.Add(item, matrixTransform.Matrix);
                               }
                           }
                       }
                   }
               }
               else
               {
                   // Among children that are not compound controls, only Paths are handled.
                   Path animationPath = item as Path;
                   if (animationPath != null)
                   {
                       MatrixTransform transform = animationPath.Data.Transform as MatrixTransform;
                       // lets make sure the transform has a matrix before we use it.
                       if (transform == null)
                       {
                           // A Path without a MatrixTransform gets one holding the same matrix
                           // (identity when there is none) so that it can be restored later.
                           transform = new MatrixTransform();
                           Matrix firstMatrix = AnimateUtils.GetGeometryMatrix(animationPath.Data);
                           transform.Matrix = firstMatrix;
                           animationPath.Data.Transform = transform;
                       }

                       // The MatrixTransform above is attached even when the display is null or
                       // the Path is skipped.
                       if (display != null)
                       {
                           FrameworkElement ramlItem = item as FrameworkElement;
                           if (!display.AnimateCoordinators.ContainsKey(ramlItem))
                           {
                               m_MatrixForChildren.Add(item, transform.Matrix);
                           }
                       }
                   }
               }
           }

        }

        /// <summary>
        /// Reset the Original Target State
        /// </summary>
        private void ResetTarget()
        {
            // A Path target gets its geometry matrix back. A non-group compound target gets its
            // RenderTransform matrix back. A group target is handled only through its children.
            Path targetPath = m_FwElement as Path;
            if (targetPath != null)
            {
                // SaveTargetState gave any Path target a MatrixTransform if it lacked one, so one
                // is expected here.
                MatrixTransform targetTransform = targetPath.Data.Transform as MatrixTransform;
                targetTransform.Matrix = m_TargetMatrix;

                //Clean Geometry on Animated Object
                targetPath.Clip = null;
            }
            else
            {
                if (m_FwElement is ICompoundControl)
                {
                    if (!((ICompoundControl)m_FwElement).IsGroup)
                    {
                        TransformGroup transformGroup = m_FwElement.GetValue(FrameworkElement.RenderTransformProperty) as TransformGroup;
                        if (transformGroup != null)
                        {
                            MatrixTransform matrixTransform = transformGroup.Children[0] as MatrixTransform;
                            if (matrixTransform != null)
                            {
                                matrixTransform.Matrix = m_TargetMatrix;
                            }
                        }
                    }
                }

            }

            // Children are restored after the target itself, and their clips are cleared.
            ResetOriginalMatrix();
        }

        /// <summary>
        /// Save the Original Target State
        /// </summary>
        private void SaveTargetState()
        {
            // If the Path geometry has no MatrixTransform, one is created from the geometry's
            // current matrix, so that ResetTarget has a transform to write back into.
            Path targetPath = m_FwElement as Path;
            if (targetPath != null)
            {
                MatrixTransform transform = (targetPath.Data.Transform as MatrixTransform);
                if (transform != null)
                {
                    m_TargetMatrix = transform.Matrix;
                }
                else
                {
                    // the ISA geometry doesn't have its prefered values set. 
                    // so we need to assign a target.
                    transform = new MatrixTransform();
                    Matrix firstMatrix = AnimateUtils.GetGeometryMatrix(targetPath.Data);
                    transform.Matrix = firstMatrix;
                    targetPath.Data.Transform = transform;
                    m_TargetMatrix = firstMatrix;
                }
            }
            // For a group, m_TargetMatrix is not set; the child matrices are recorded in a new
            // dictionary instead.
            ICompoundControl targetInCompound = m_FwElement as ICompoundControl;
            if(targetInCompound != null)
            {
                if(targetInCompound.IsGroup)
                {
                   m_MatrixForChildren = new Dictionary<UIElement, Matrix>();
                   SaveOriginalMatrix(targetInCompound);
                }
                else
                {
                    TransformGroup transformGroup = m_FwElement.GetValue(FrameworkElement.RenderTransformProperty) as TransformGroup;
                    if (transformGroup != null)
                    {
                        MatrixTransform matrixTransform = transformGroup.Children[0] as MatrixTransform;
                        if (matrixTransform != null)
                        {
                            m_TargetMatrix = matrixTransform.Matrix;
                        }
                    }
                }
                
            }
            // Set even when the target is neither a Path nor a compound control. In that case
            // later resets write nothing.
            m_TargetStateSaved = true;
        }

        /// <summary>
        /// Sorting happens before selection, so ApplyAnimations later runs the animations in sorted
        /// order. If several fill or touch animations exist, the last one in sorted order is kept.
        /// </summary>
        public void InitializeAnimations()
        {
            this.m_Animations.Sort();
            foreach (IAnimate animate in this.m_Animations)
            {
                if (animate.ApplyAnimationOrder == (int)AnimateUtils.AnimateSequence.Fill)
                {
                    if (animate is AnimateFill || animate is AnimateFillByTransform)
                    {
                        this.m_FillAnimation = animate;
                        // A chosen fill animation skips the touch check.
                        continue;
                    }                   
                }
                if(animate.ApplyAnimationOrder == (int)AnimateUtils.AnimateSequence.Touch)
                {
                    this.m_TouchAnimation = animate;
                }
            }
        }

        /// <summary>
        /// Adds animation to AnimationCoordinator
        /// </summary>
        /// <param name="animate">Animate subject</param>
        public void AddAnimation(IAnimate animate)
        {
            m_Animations.Add(animate);

            if (!m_HasTransformAnimation && animate.IsTransformAnimation)
            {
                m_HasTransformAnimation = true;
            }
        }

        /// <summary>
        /// Apply non-transform animations.
        /// </summary>
        public void ApplyNonTransformAnimation()
        {
            // In case of Grouped Object, Touch must set Independently, because it not have its own default values
            if(m_TouchAnimation != null)
            {
                // Touch is applied only when the target is not wireframed and every tag value is
                // valid; otherwise it is left as it is, with no reset.
                if(!IsWireFramedByGroup && IsAllTagValueValid())
                {
					m_TouchAnimation.ApplyAnimation();
                }
            }
            if (this.m_FillAnimation != null)
            {
                // Apply fill animation always and do not apply anything else because fill can only be applied individually.
                if (!IsWireFramedByGroup && IsAllTagValueValid())
                {
                    this.m_FillAnimation.ApplyAnimation();
                }
                else
                {
                    // Reset is called on whichever of the two fill types m_FillAnimation is.
                    AnimateFill animateFill = m_FillAnimation as AnimateFill;
                    if (animateFill != null)
                    {
                        animateFill.Reset();
                    }
                    else
                    {
                        AnimateFillByTransform animateFillByTransform = m_FillAnimation as AnimateFillByTransform;
                        if(animateFillByTransform != null)
                        {
                            animateFillByTransform.Reset();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Determins and executes the animation necessary
        /// </summary>
        public void ApplyAnimations()
        {
            // With no animations, nothing is saved or restored.
            if (m_Animations.Count <= 0)
                return;

            // Restoring the saved state first keeps transforms from the previous pass from piling
            // up on top of each other.
            if (!m_TargetStateSaved)
            {
                SaveTargetState();
            }
            else
            {
                ResetTarget();
            }

            bool isAllTagValueValid = IsAllTagValueValid();

            foreach (IAnimate animate in m_Animations)
            {
                // If any tag value is invalid, only transform animations with their own valid
                // value still run. For example, a valid transform animation alongside an invalid
                // color animation means the transform applies and the color is skipped.
                if (isAllTagValueValid || ((animate.IsTransformAnimation && animate.IsTagValueValid)))
                {
                    // Fill and touch are applied only by ApplyNonTransformAnimation.
                    if (animate is AnimateFill || animate is AnimateFillByTransform || animate is AnimateTouch)
                    {
                        continue;
                    }
                    else
                    {
                        AnimateVisibility animateVisibilityObj = animate as AnimateVisibility;
                        if (animateVisibilityObj != null && IsWireFramedByGroup)
                        {
                            animateVisibilityObj.ShowObject();
                        }
                        else
                            animate.ApplyAnimation();
                    }
                }
            }

        }

        /// <summary>
        /// Checks whether all of the animations have a valid animation parameter.
        /// </summary>
        /// <returns>If all of the animations have a valid animation parameter.</returns>
        public bool IsAllTagValueValid()
        {
            // An empty list counts as all valid. The loop stops at the first invalid animation.
            bool isAllTagValueValid = true;
            foreach (IAnimate animate in m_Animations)
            {
                if (!animate.IsTagValueValid)
                {
                    isAllTagValueValid = false;
                    break;
                }
            }
            return isAllTagValueValid;
        }
    }
}
