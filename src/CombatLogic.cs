/*
 * Turns one GameObject's hit on another into damage applied to the target's Atributos, and derives
 * the wait between strikes from speed. hit runs a fixed pipeline: base damage by side, the attack
 * bonus, the defense reduction, a critical roll, the attacker's attack multiplier, then
 * subtraction from health, which is floored at zero. The private constants are shared tuning for
 * every caller.
 */
using UnityEngine;

public static class CombatLogic
{
    
    /// <summary>
    /// Base damage per side; hit also passes it to the defense step as the floor that the reduction
    /// cannot go below.
    /// </summary>
    private static float fConstDanoBasePlayer = 20.0f;
    private static float fConstDanoBaseEnemigos = 5.0f;
    private static int iConstProbCriticoBase = 5;
    private static int iConstProbCriticoMax = 25;
    private static float fConstProbCriticoMultiplicador = 1.5f;
    private static float fConstCoolDownBase = 0.6f;
    private static float fConstCoolDownMin = 0.25f;
    private static float combatCoolDownEnemyMultiply = 2.0f;

    //Alphas
    private static float alphaJugador = 3.0f;
    /// <summary>
    /// alphaJugador scales the player's attack bonus and the player's defense when hit;
    /// alphaEnemigos does the same for everyone else.
    /// </summary>
    private static float alphaEnemigos = 1.0f;
    private static float alphaVelocidad = 2.0f;

    private static float maxSumaPorAtaque = 20.0f; //máximo que te sumará por ataque
    /// <summary>
    /// Attack divided by this level is Lerp's t, so at attack 5 or more the bonus reaches its full
    /// 20 before alpha is applied.
    /// </summary>
    private static float maxSumaPorAtaqueAlNivel = 5.0f;

    private static float maxRestaPorDefensa = 20.0f; // máximo que te venga un golpe a restar (ej.:10-Math.Lerp()
    private static float maxRestaPorDefensaAlNivel = 5.0f;

    public static bool hit (GameObject aGO1, GameObject aGO2)
    {
        bool bCritical = false;
        Atributos aaGO1, aaGO2;
        float fDamage = 0.0f;
        aaGO1 = aGO1.GetComponent<Atributos>();
        // With no target nothing is computed and false is returned; the attacker's Atributos is
        // fetched before this check.
        if (aGO2 != null)
        {
            aaGO2 = aGO2.GetComponent<Atributos>();
            float alpha, _alpha, initDamage;

            if (aGO1.CompareTag("Player") || aGO1.CompareTag("bulletPlayer"))
            {
                alpha = CombatLogic.alphaJugador;
                _alpha = CombatLogic.alphaEnemigos;
                initDamage = CombatLogic.fConstDanoBasePlayer;
            }
            else
            {
                alpha = CombatLogic.alphaEnemigos;
                _alpha = CombatLogic.alphaJugador;
                initDamage = CombatLogic.fConstDanoBaseEnemigos;
            }
            
            fDamage = initDamage;

            // Example: a player with attack 5 gets 20 + 20*3 = 80; a defender at defense 2.5
            // removes Lerp(0,20,0.5)*1 = 10, giving 70, clamped to the range 20..80.
            fDamage = CombatLogic.hitFilterAttack(aaGO1, fDamage, alpha);
            fDamage = CombatLogic.hitFilterDefense(aaGO2, fDamage, _alpha, initDamage);
            float fAttackDamage = fDamage;
            fDamage = CombatLogic.hitFilterCritic(aaGO1, fDamage);

            // A crit is detected by comparing with the value before the roll, so a crit on zero
            // damage reports false.
            bCritical = fDamage > fAttackDamage;

            // The attack multiplier is applied after the crit comparison, so it never affects
            // bCritical.
            fDamage *= aaGO1.at.fmultiplicadorAtaque;

            fDamage = CombatLogic.hitFilterSalud(aaGO2, fDamage);

            string output = "Golpe de " + aGO1 + " a " + aGO2 + ". Daño=" + fDamage;
            Debug.Log(output);

            
            // Health that went below zero is reset to exactly 0.
            if (aaGO2.getSaludActual() <= 0)
            {
              
                aaGO2.setSaludActual(0);
            }
        }
        return bCritical;
    }

    private static float hitFilterAttack( Atributos aaGO1, float afDamage, float alpha)
    {
        float retValue = afDamage + Mathf.Lerp(0, CombatLogic.maxSumaPorAtaque, aaGO1.getAtaque() / CombatLogic.maxSumaPorAtaqueAlNivel) * alpha;
        return retValue;
    }

    private static float hitFilterCritic(Atributos aaGO1, float afDamage)
    {
        //Critico:
        float retValue = afDamage;

        // Destreza adds one point per unit to a base of 5, capped at 25; dado is 0..99 and the
        // test is inclusive, so p=5 succeeds on 6 of 100 rolls.
        float pCritico = CombatLogic.iConstProbCriticoBase + aaGO1.getDestreza();
        if (pCritico > CombatLogic.iConstProbCriticoMax) pCritico = CombatLogic.iConstProbCriticoMax;

        int dado = Random.Range(0, 100);

        if (dado <= pCritico)
        {
          
            retValue = afDamage * CombatLogic.fConstProbCriticoMultiplicador;
        }
        else
        {
            retValue = afDamage;
        }
        return retValue;
    }

    private static float hitFilterDefense(Atributos aaGO2, float afDamage, float alpha, float minimo)
    {
        // retValue es el daño que el golpe restara al que recibe, es decir al jugador.

        float retValue = Mathf.Clamp(afDamage - Mathf.Lerp(0, CombatLogic.maxRestaPorDefensa, aaGO2.getDefensa() / CombatLogic.maxRestaPorDefensaAlNivel) * alpha, minimo, afDamage);

        return retValue;
    }

    private static float hitFilterSalud(Atributos aaGO2, float afDamage)
    {
        // Only positive damage is subtracted, so zero or negative values leave health untouched.
        if (afDamage > 0)
        {
            aaGO2.addSalud(-afDamage);
        }
        return afDamage;
    }

    public static float getCoolDownGolpe(GameObject aGO)
    {
        float retValue;
        Atributos aaGo = aGO.GetComponent<Atributos>();
        if (aaGo != null)
        {
            float _speed = aaGo.getVelocidad();
            // Lerp clamps t, so speed 0 gives 0.6s and speed 35 or more gives 0.25s; at 17.5 it is
            // 0.425s, which an Enemy doubles twice to 1.7s. Without Atributos the cooldown is 0.
            retValue = Mathf.Lerp(CombatLogic.fConstCoolDownBase, CombatLogic.fConstCoolDownMin, _speed / 35.0f);
            if (aGO.CompareTag("Enemy")) {
                retValue *= CombatLogic.combatCoolDownEnemyMultiply;
            }
        }
        else
        {
            retValue = 0.0f;
        }
        if (aGO.CompareTag("Enemy")) {
            retValue *= CombatLogic.alphaVelocidad;
        }
        return retValue;
    }
}
