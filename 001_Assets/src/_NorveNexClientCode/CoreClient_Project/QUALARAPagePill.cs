/*
 * Pooled object type that carries one public button reference.
 */
using UnityEngine;

public class QUALARAPagePillObject : PoolObject {

	public QUALARAButtonBase button;
}
