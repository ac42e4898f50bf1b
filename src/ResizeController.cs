using UnityEngine;
using MoreMountains.CorgiEngine;

namespace MoreMountains.CorgiEngine {
    public class ResizeController : MonoBehaviour {

        public JellySprite jellySprite;
        CorgiController _controller;

        Vector3 originalScale = Vector3.zero;
        Vector2 originalColliderSize;

        // Stage management fields
        private int currentStage = 5; // Current stage, ranging from 1 to 8
        private const int MaxStage = 8;
        private const int MinStage = 1;

        [Tooltip("每个阶段的缩放比例")]
        public float stageIncrement = 0.1f; // Scaling increment per stage

        // Event triggered when stage changes
        public delegate void StageChangedDelegate(int newStage);
        public event StageChangedDelegate OnStageChanged;

        // Start is called before the first frame update
        void Start() {
            jellySprite = GetComponentInChildren<JellySprite>();
            _controller = GetComponent<CorgiController>();
            // originalScale must be captured before any scaling, since every later resize is
            // worked out against it. If jellySprite is missing this line throws.
            originalScale = jellySprite.transform.localScale;
            if (_controller != null) {
                originalColliderSize = _controller.colliderSize;
            }
            // This resets the body and collider to factor 1, matching the starting stage 5 without
            // raising OnStageChanged.
            ScaleSoftBody(1, true);
            ScaleCorgi(1);
        }


        public void ScaleCorgi(float scale) {
            if (_controller != null) {
                Vector2 targetSize = new Vector2(originalColliderSize.x * scale, originalColliderSize.y * scale);
                _controller.ResizeCollider(targetSize); // Adjust the character's collider
            }
        }

        public void ScaleSoftBody(float scale, bool scaleChildren = true) {
            if (jellySprite != null) {
                // jellySprite.Scale takes a factor relative to the current size, so dividing by
                // the current x turns an absolute target into that factor. For example, at stage 8
                // (1.3) going to stage 7 (1.2) gives 1.2/1.3, about 0.923. A current x scale of
                // zero would divide by zero.
                float scaleFactor = originalScale.x * scale / jellySprite.transform.localScale.x;
                jellySprite.Scale(scaleFactor, scaleChildren); // Adjust soft body scaling
            }
        }

        // Stage management methods

        /// <summary>
        /// Increases the current stage by 1 if not already at MaxStage.
        /// </summary>
        public void IncreaseStage() {
            if (currentStage < MaxStage) {
                currentStage++;
                ApplyStageScaling();
                // Listeners are called only after both the collider and the body have been
                // resized.
                OnStageChanged?.Invoke(currentStage);
            }
            else {
                Debug.Log("Already at maximum stage.");
            }
        }

        /// <summary>
        /// Decreases the current stage by 1 if not already at MinStage.
        /// </summary>
        public void DecreaseStage() {
            if (currentStage > MinStage) {
                currentStage--;
                ApplyStageScaling();
                OnStageChanged?.Invoke(currentStage);
            }
            else {
                Debug.Log("Already at minimum stage.");
            }
        }

        /// <summary>
        /// Modifies the current stage by the specified delta.
        /// Ensures the stage stays within MinStage and MaxStage.
        /// </summary>
        /// <param name="delta">The amount to change the stage by.</param>
        public void ModifyStage(int delta) {
            int newStage = currentStage + delta;
            if (newStage > MaxStage) {
                Debug.Log("Exceeds maximum stage. Setting to MaxStage.");
                currentStage = MaxStage;
            }
            else if (newStage < MinStage) {
                Debug.Log("Below minimum stage. Setting to MinStage.");
                currentStage = MinStage;
            }
            else {
                currentStage = newStage;
            }
            // Unlike Increase and Decrease, this always rescales and notifies, even when the clamp
            // or a zero delta leaves the stage unchanged.
            ApplyStageScaling();
            OnStageChanged?.Invoke(currentStage);
        }

        /// <summary>
        /// Gets the current stage.
        /// </summary>
        /// <returns>The current stage value.</returns>
        public int GetCurrentStage() {
            return currentStage;
        }

        /// <summary>
        /// Applies scaling based on the current stage.
        /// </summary>
        private void ApplyStageScaling() {
            // Stage 5 is the baseline with factor 1. Each stage away adds or removes
            // stageIncrement, so with 0.1 stage 8 gives 1.3 and stage 1 gives 0.6. Keep
            // stageIncrement under 0.25, or stage 1 reaches zero or a negative size.
            float scaleFactor = 1 + (currentStage - 5) * stageIncrement; // Stage 5 is the baseline with scaleFactor=1
            ScaleCorgi(scaleFactor);
            ScaleSoftBody(scaleFactor, true);
        }

        /// <summary>
        /// Allows other scripts to listen for stage changes.
        /// </summary>
        /// <param name="listener">The method to invoke when the stage changes.</param>
        public void ListenForStageChange(StageChangedDelegate listener) {
            OnStageChanged += listener;
        }

        /// <summary>
        /// Removes a listener for stage changes.
        /// </summary>
        /// <param name="listener">The method to remove from the event.</param>
        public void RemoveStageChangeListener(StageChangedDelegate listener) {
            OnStageChanged -= listener;
        }
    }
}
