/*
 * Declares one enum of three menu identifiers used to name menus.
 */
using UnityEngine;

public enum MenuID { MenuMain, MenuMatchPreparation, MenuDaa}
