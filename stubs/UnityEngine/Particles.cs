// Stand-in for the Unity engine: legacy particles keep their settings and particle list; nothing moves or draws.
namespace UnityEngine
{
	public struct Particle
	{
		public Vector3 position;
		public Vector3 velocity;
		public float energy;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minSize, maxSize, minEnergy, maxEnergy, minEmission, maxEmission;
		public Vector3 worldVelocity, localVelocity, rndVelocity;
		public float emitterVelocityScale, angularVelocity, rndAngularVelocity;
		public Particle[] particles = new Particle[0];

		// Adds count particles at the emitter's place, each with a life in the set range.
		public void Emit(int count)
		{
			Particle[] all = new Particle[particles.Length + count];
			particles.CopyTo(all, 0);
			for (int i = particles.Length; i < all.Length; i++)
			{
				all[i].position = transform.position;
				all[i].velocity = worldVelocity + transform.rotation * localVelocity;
				all[i].energy = Random.Range(minEnergy, maxEnergy);
			}
			particles = all;
		}
	}

	public sealed class ParticleAnimator : Component
	{
		public Color[] colorAnimation = new Color[5];
		public Vector3 worldRotationAxis, localRotationAxis, rndForce, force;
		public float sizeGrow, damping = 1f;
	}

	public sealed class ParticleRenderer : Renderer
	{
		public float cameraVelocityScale, lengthScale = 2f, velocityScale, maxParticleSize = 0.25f;
	}
}
