/*
 * Static bridge between the network layer and game code. Each incoming message is assigned as an
 * ArrayList to a write-only property, and its setter queues work on the Unity main thread through
 * Dispatch. On the main thread the payload is parsed into the single DTO kept for that message
 * type, and the matching event is raised with it. Each DTO instance is reused, so handlers receive
 * the same object every time, with its contents replaced by the next message of that type. When no
 * Dispatcher exists the message is dropped.
 */
using System;
using System.Collections;
using UnityEngine;

public static class ComEventSystem
{
    /// <summary>
    /// Events are plain static delegate fields that subscribers join with += and leave with -=.
    /// Because they are static, a subscriber stays referenced until it removes itself.
    /// </summary>
    public static System.Action<ComLoginDTO> OnLoginSuccess;
    public static System.Action<string> OnLoginError;

    public static System.Action<ComRegisterDTO> OnRegisterSuccess;
    public static System.Action<string> OnRegisterError;

    public static System.Action<ComInitDTO> OnInit;
    public static System.Action<ComWorldEnterDTO> OnWorldEnter;
    public static System.Action<ComWorldInfoDTO> OnWorldInfo;

    public static System.Action<ComMoveDTO> OnMove;
    public static System.Action<ComAnimationDTO> OnAnimation;
    public static System.Action<ComAttackDTO> OnAttack;
    public static System.Action<ComRespawnDTO> OnRespawn;

    public static System.Action<ComRemoveWorldObjectDTO> OnRemoveObject;
    public static System.Action<ComPingDTO> OnPing;

    public static System.Action<ComFightersDTO> OnAvatarsReceived;
    public static System.Action<ComAvatarShowDTO> OnAvatarShow;
    public static System.Action<ComAvatarBuyDTO> OnAvatarBuy;
    public static System.Action<ComAvatarSwitchDTO> OnAvatarSwitch;
    public static System.Action<ComCurrencyDTO> OnCurrencyAmountChange;

    public static System.Action<ComSkillListDTO> OnSkillsInitList;
    public static System.Action<ComCoolDownDTO> OnCoolDown;

    public static System.Action<ComEffectDTO> OnComEffects;

    public static System.Action<ComSpawnDTO> OnSpawnObject;

    public static float time = 0;

    /// <summary>
    /// Counts move messages that were dispatched and handled. It is incremented on the main thread.
    /// </summary>
    public static int packets = 0;
    /// <summary>
    /// Time of the last handled move message, used by comMove to gate new ones.
    /// </summary>
    public static DateTime lastMoveDTOTime = DateTime.Now;

    public static ArrayList comInitArrayList
    {
        set
        {
            // The ArrayList reference is captured and parsed later on the main thread, so changes
            // made to it after assigning are seen by the parse.
            Dispatch(() =>
            {
                _comInitDTO.Update(value);
                OnInit?.Invoke(_comInitDTO);
            });
        }
    }

    public static ArrayList comLoginArrayList
    {
        set
        {
            Dispatch(() =>
            {
                _comLoginDTO.Update(value);
                OnLoginSuccess?.Invoke(_comLoginDTO);
            });
        }
    }

    public static string comLoginError
    {
        // Error messages carry a plain string and skip DTO parsing.
        set
        {
            Dispatch(() => { OnLoginError?.Invoke(value);});
        }
    }

    public static ArrayList comRegisterArrayList
    {
        set
        {
            Dispatch(() =>
            {
                _comRegisterDTO.Update(value);
                OnRegisterSuccess?.Invoke(_comRegisterDTO);
            });
        }
    }

    public static string comRegisterError
    {
        set
        {
            Dispatch(() => { OnRegisterError?.Invoke(value);});
        }
    }

    public static ArrayList comWorldEnterArrayList
    {
        set
        {
            Dispatch(() =>
            {
                _comWolrdEnterDTO.Update(value);
                OnWorldEnter?.Invoke(_comWolrdEnterDTO);
            });
        }
    }

    public static ArrayList comWorldInfo
    {
        set
        {
            Dispatch(() =>
            {
                _comWolrdinfoDTO.Update(value);
                OnWorldInfo?.Invoke(_comWolrdinfoDTO);
            });
        }
    }

    public static ArrayList comMove
    {
        set
        {
            // A move is only queued when the clock has passed the time stored for the last handled
            // move. That time is written on the main thread after the OnMove handlers have
            // returned.
            if (lastMoveDTOTime < DateTime.Now)
            {
                Dispatch(() =>
                {
                    _comMoveDTO.Update(value);
                    OnMove?.Invoke(_comMoveDTO);
                    lastMoveDTOTime = DateTime.Now;
                    packets++;
                });
            }
        }
    }

    public static ArrayList comAnimation
    {
        set
        {
            Dispatch(() =>
            {
                _comAnimation.Update(value);
                OnAnimation?.Invoke(_comAnimation);
            });
        }
    }
    public static ArrayList comAttack
    {
        set
        {
            Dispatch(() =>
            {
                _comAttack.Update(value);
                OnAttack?.Invoke(_comAttack);
            });
        }
    }

    public static ArrayList comRespawn
    {
        set
        {
            Dispatch(() =>
            {
                _comRespawn.Update(value);
                OnRespawn?.Invoke(_comRespawn);
            });
        }
    }
    
    public static ArrayList comRemoveObject
    {
        set
        {
            Dispatch(() =>
            {
                _comRemoveObject.Update(value);
                OnRemoveObject?.Invoke(_comRemoveObject);
            });
        }
    }
    
    public static ArrayList comFighters
    {
        set
        {
            Dispatch(() =>
            {
                _comAvatarsDTO.Update(value);
                OnAvatarsReceived?.Invoke(_comAvatarsDTO);
            });
        }
    }
    
    public static ArrayList comAvatarBuy
    {
        set
        {
            Dispatch(() =>
            {
                _comAvatarBuyDTO.Update(value);
                OnAvatarBuy?.Invoke(_comAvatarBuyDTO);
            });
        }
    }
    
    public static ArrayList comAvatarShow
    {
        set
        {
            Dispatch(() =>
            {
                _comAvatarShowDTO.Update(value);
                OnAvatarShow?.Invoke(_comAvatarShowDTO);
            });
        }
    }
    
    public static ArrayList comAvatarSwitch
    {
        set
        {
            Dispatch(() =>
            {
                _comAvatarSwitchDTO.Update(value);
                OnAvatarSwitch?.Invoke(_comAvatarSwitchDTO);
            });
        }
    }
    public static ArrayList comPing
    {
        set
        {
            Dispatch(() =>
            {
                _comPingObject.Update(value);
                OnPing?.Invoke(_comPingObject);
            });
        }
    }
    public static ArrayList comCurrency
    {
        set
        {
            Dispatch(() =>
            {
                _comCurrencyObject.Update(value);
                OnCurrencyAmountChange?.Invoke(_comCurrencyObject);
            });
        }
    }
    
    public static ArrayList comSkillsInit
    {
        set
        {
            Dispatch(() =>
            {
                _comSkillsInitList.Update(value);
                OnSkillsInitList?.Invoke(_comSkillsInitList);
            });
        }
    }
    
    public static ArrayList comCoolDown
    {
        set
        {
            Dispatch(() =>
            {
                _comCoolDown.Update(value);
               OnCoolDown?.Invoke(_comCoolDown);
            });
        }
    }
    
    public static ArrayList comEffects
    {
        set
        {
            Dispatch(() =>
            {
                _comEffectDTO.Update(value);
                OnComEffects?.Invoke(_comEffectDTO);
            });
        }
    }

    public static ArrayList comSpawn
    {
        set
        {
            Dispatch(() =>
            {
                _comSpawn.Update(value);
                OnSpawnObject?.Invoke(_comSpawn);
            });
        }
    }

    /// <summary>
    /// One DTO per message type, reused for every message. Each setter passes this same instance to
    /// its event.
    /// </summary>
    private static ComInitDTO _comInitDTO = new ComInitDTO();

    private static ComLoginDTO _comLoginDTO = new ComLoginDTO();
    private static ComRegisterDTO _comRegisterDTO = new ComRegisterDTO();
    private static ComWorldEnterDTO _comWolrdEnterDTO = new ComWorldEnterDTO();
    private static ComWorldInfoDTO _comWolrdinfoDTO = new ComWorldInfoDTO();
    private static ComMoveDTO _comMoveDTO = new ComMoveDTO();
    private static ComAnimationDTO _comAnimation = new ComAnimationDTO();
    private static ComAttackDTO _comAttack = new ComAttackDTO();
    private static ComRespawnDTO _comRespawn = new ComRespawnDTO();
    private static ComRemoveWorldObjectDTO _comRemoveObject = new ComRemoveWorldObjectDTO();
    private static ComFightersDTO _comAvatarsDTO = new ComFightersDTO();
    private static ComAvatarBuyDTO _comAvatarBuyDTO;
    private static ComAvatarShowDTO _comAvatarShowDTO = new ComAvatarShowDTO();
    private static ComAvatarSwitchDTO _comAvatarSwitchDTO;
    private static ComPingDTO _comPingObject = new ComPingDTO();
    private static ComCurrencyDTO _comCurrencyObject = new ComCurrencyDTO();
    private static ComSkillListDTO _comSkillsInitList = new ComSkillListDTO();
    private static ComCoolDownDTO _comCoolDown = new ComCoolDownDTO();
    private static ComEffectDTO _comEffectDTO = new ComEffectDTO();
    private static ComSpawnDTO _comSpawn = new ComSpawnDTO();
    
    
    /// <summary>
    /// Invokes action on main thread
    /// </summary>
    private static void Dispatch(Action action)
    {
        // Without a Dispatcher the action is discarded rather than run, so messages arriving
        // before it exists are lost.
        if (UnityToolbag.Dispatcher.exists)
        {
            UnityToolbag.Dispatcher.InvokeAsync(action);
        }
    }
}
