using System.Collections;
using UnityEngine;
using YAProgressBar;


namespace VRStandardAssets.ShootingGallery
{
    // This script manages the VR gun in the shooting gallery scene. It includes controls to fire a gun
    // with graphics, and also controls a line renderer to simulate a laser sight for the gun.
    public class ShootingGalleryGun : MonoBehaviour
    {
        [SerializeField] private AudioSource m_GunAudio;                        // Reference to the audiosource which plays when the user fires
        [SerializeField] YAProgressBar.ProgressbarAmmo progressbarAmmo;         // Reference to the ProgressbarAmmo component of the UImodule
        [SerializeField] private Transform m_CameraTransform;                   // This is used to point the gun in roughly the right direction.
        [SerializeField] private float m_DefaultLineLength = 70f;               // The default length of the line renderer
        [SerializeField] private Transform m_GunContainer;                      // Reference to the transform that contains the gun and rotates to point the gun in the correct direction.
        [SerializeField] private Transform m_GunEnd;                            // Reference to the end position of the gun (where the flare is).
        [SerializeField] private LineRenderer m_GunFlare;                       // Reference to the line renderer component of the flare.
        [SerializeField] private float m_GunFlareVisibleSeconds = 0.07f;        // The duration of time for which the gun flare is visible.
        [SerializeField] private ParticleSystem m_FlareParticles;               // The particle system used for the gun flare.
        [SerializeField] private GameObject[] m_FlareMeshes;                    // The various meshes that are used for gun flare.
        [SerializeField] private float m_GunContainerSmoothing = 10f;           // The smoothing applied to the rotation of the gun container.
        private const float k_DampingCoef = -20f;                               // The rate of exponential decay on the sound.
        private bool firing;                                                    // bool to prevent the weapon from firing while it has not completed firing
        private int targetsLayerMask;                                           // The layer mask of the shooting targets.

        private void Awake ()
        {
            // Explicitly disable the flare when the scene starts.
            m_GunFlare.enabled = false;
        }


        /// <summary>
        /// For example, if Targets is layer 8, the mask is 1 &lt;&lt; 8 = 256, so aiming tests only
        /// that layer.
        /// </summary>
        void Start()
        {
            // Create the mask of the targets layer. 
            targetsLayerMask = 1 << LayerMask.NameToLayer ("Targets");
        }


        /// <summary>
        /// The slerp fraction is smoothing times deltaTime, e.g. 10 × 0.016 = 0.16 of the remaining
        /// angle per frame. Frames of 0.1 s or longer snap fully.
        /// </summary>
        private void Update ()
        {
            // Make this gun's position equal to the camera position.
            transform.position = m_CameraTransform.position;

            // Create a ray that casts out into the world from the player's mouse position.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit;
            Vector3 lookDir;
            // Only targets pull the aim point. The shot ray in Fire uses no mask, so any collider
            // can block it.
            if (Physics.Raycast(ray, out hit, 1000f, targetsLayerMask))
            {
                // If the ray hits something, the player is looking at a target. We use the point the ray hits to set the
                // lookDir. This means that the player's mouse direction will be based on a point that is on the same plane
                // of the target they are looking at. The effect of that is the sparks from the bullets are in the 
                // same plane as the target and look more realistic.
                lookDir = hit.point;
            }
            else
            {
                // If no target is hit, we presume a point in space along the ray at a fixed distance.
                // This means the player's direction will still be reasonably accurate.
                lookDir = ray.GetPoint(30f);
            }

            // Find the look direction from the gun to lookDir.
            Quaternion lookRotation = Quaternion.LookRotation(lookDir - m_GunContainer.position);

            // Smoothly rotate the gun container to the the look rotation.
            m_GunContainer.rotation = Quaternion.Slerp(m_GunContainer.rotation, lookRotation,
                m_GunContainerSmoothing * Time.deltaTime);



            // checks for player pressing fire button combined with bool
            if (Input.GetMouseButton(0) && !firing && 0 < progressbarAmmo.AmmoCount)
            {
                // Ammo is checked only here. Holding the button fires about once per 0.17 s: the
                // 0.07 s flare plus the 0.1 s wait.
                StartCoroutine(Fire());
            }
        }


        private IEnumerator Fire()
        {
            // Set before any yield so the next Update cannot start a second shot.
            firing = true;
            // decrease ammo when weapon fires
            progressbarAmmo.DecreaseAmmo();
            // Activate and play the gun audio.
            m_GunAudio.Play();
            // Declare the line length, starting it at the default length.
            float lineLength = m_DefaultLineLength;
            RaycastHit hit;

            // The ray for where the bullet goes.
            if (Physics.Raycast(m_GunEnd.position, m_GunEnd.forward, out hit, 1000f))
            {
                // The line stops where the shot hits.
                lineLength = Vector3.Distance(m_GunEnd.position, hit.point);

                // GetComponent looks only on the hit transform, so a blocker without
                // ShootingTarget absorbs the shot.
                ShootingTarget shootingTarget = hit.transform.GetComponent<ShootingTarget>();
                if (shootingTarget != null)
                {
                    // If the target is hit, tell it it has been hit.
                    shootingTarget.Hit(m_GunEnd.forward);
                }
            }

            // Choose a random flare mesh, rotate it randomly about the Z axis and enable it.
            int randomFlareIndex = Random.Range (0, m_FlareMeshes.Length);
            // Random.Range with ints excludes the maximum, so the index stays valid. m_FlareMeshes
            // must hold at least one mesh.
            Vector3 randomEulerRotation = m_FlareMeshes [randomFlareIndex].transform.eulerAngles;
            randomEulerRotation.z = Random.Range (0f, 360f);
            m_FlareMeshes [randomFlareIndex].transform.eulerAngles = randomEulerRotation;
            m_FlareMeshes [randomFlareIndex].SetActive (true);

            // Play the gun flare particle system.
            m_FlareParticles.Play();

            // Enable the line renderer.
            m_GunFlare.enabled = true;

            // Start coroutine to move the line renderer.
            yield return StartCoroutine(MoveLineRenderer(lineLength));

            // Disable the line renderer and flare mesh.
            m_GunFlare.enabled = false;
            m_FlareMeshes [randomFlareIndex].SetActive (false);
            // Cooldown before another shot may start.
            yield return new WaitForSeconds(0.1f);
            firing = false;
        }


        private IEnumerator MoveLineRenderer(float lineLength)
        {
            // While the given amount of gun flare visibility time is left,
            // move the second position of the line renderer out to the line length
            // along the forward direction of the gun.
            float timer = 0f;
            // Both points are reset every frame so the line follows the rotating gun. A visible
            // time of zero draws nothing.
            while (timer < m_GunFlareVisibleSeconds)
            {
                m_GunFlare.SetPosition(0, m_GunEnd.position);
                m_GunFlare.SetPosition(1, m_GunEnd.position + m_GunEnd.forward * lineLength);

                yield return null;

                // Time is added after the yield, so any positive duration shows at least one
                // frame, e.g. 0.07 s at 60 fps is about five frames.
                timer += Time.deltaTime;
            }
        }
    }
}
